/*
 * Searches a job's safeset catalogs by pattern through the agent and returns the matches as
 * catalog nodes. The searcher keeps a CatalogBrowseTree to hold the safeset ids and build the
 * nodes, so a matching folder is a container whose children load from that same tree when opened.
 */
using System.Collections.Generic;
using System.Linq;
using TalviVel.UI.Shared.Business.Agents;
using TalviVel.UI.Shared.Business.Browsing.Catalog;
using TalviVel.UI.Shared.Business.Jobs;

namespace TalviVel.UI.Shared.Business.Browsing.FileSystem.Catalog
{
    /// <summary>
    /// Searches the file system catalogs of a job's safesets; the agent reads them as catalogs of
    /// the given job type.
    /// </summary>
    internal class FileSystemCatalogSearcher : ICatalogSearcher
    {
        private readonly IAgentInternal agent;
        private readonly JobReference jobReference;
        private readonly JobType jobType;
        private readonly CatalogBrowseTree tree;

        internal FileSystemCatalogSearcher(IAgentInternal agent, JobReference jobReference, IEnumerable<uint> safesetIds, JobType jobType)
        {
            this.agent = agent;
            this.jobReference = jobReference;
            this.jobType = jobType;
            tree = new CatalogBrowseTree(agent, jobReference, safesetIds);
        }

        public IEnumerable<ICatalogNode> Search(string pattern)
        {
            var entries = agent.SearchCatalog(jobReference.JobId, jobType.OriginalValue, tree.SafesetIds, pattern);
            // CreateNodes makes only CatalogNode and its container subclass, and both implement
            // ICatalogNode, so the cast cannot fail.
            return tree.CreateNodes(entries).Cast<ICatalogNode>().ToList();
        }
    }
}
