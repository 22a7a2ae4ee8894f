using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using TalviVel.Shared.AgentAPI.SOAP;
using TalviVel.UI.Shared.Business.Agents;
using TalviVel.UI.Shared.Business.Jobs;

namespace TalviVel.UI.Shared.Business.Browsing.Catalog
{
    /// <summary>
    /// The catalog of a job's safesets as the agent browses it, loaded as it is browsed. Folders
    /// and anything else that is not a file hold children; subclasses may open fewer items.
    /// </summary>
    internal class CatalogBrowseTree : IBrowseTree
    {
        private readonly IAgentInternal agent;
        private readonly JobReference jobReference;
        private ReadOnlyCollection<INode> rootNodes;

        internal CatalogBrowseTree(IAgentInternal agent, JobReference jobReference, IEnumerable<uint> safesetIds)
        {
            this.agent = agent;
            this.jobReference = jobReference;
            SafesetIds = safesetIds.ToArray();
        }

        internal uint[] SafesetIds { get; private set; }

        public IEnumerable<INode> RootNodes
        {
            get { return rootNodes ?? (rootNodes = LoadNodes(null)); }
        }

        /// <summary>
        /// The children of the item at the path; the root items for null.
        /// </summary>
        internal ReadOnlyCollection<INode> LoadNodes(string parentPath)
        {
            return CreateNodes(agent.BrowseCatalog(jobReference.JobId, SafesetIds, parentPath));
        }

        internal ReadOnlyCollection<INode> CreateNodes(IEnumerable<CatalogEntry> entries)
        {
            return entries.Select(e => IsContainer(e) ? new CatalogContainerNode(this, e) : new CatalogNode(this, e))
                .ToList<INode>().AsReadOnly();
        }

        protected virtual bool IsContainer(CatalogEntry entry)
        {
            return entry.kind != CatalogEntryKind.File;
        }
    }
}
