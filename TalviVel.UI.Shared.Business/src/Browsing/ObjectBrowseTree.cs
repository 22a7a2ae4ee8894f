using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using TalviVel.Shared.AgentAPI.SOAP;
using TalviVel.UI.Shared.Business.Agents;
using TalviVel.UI.Shared.Business.Jobs;

namespace TalviVel.UI.Shared.Business.Browsing
{
    /// <summary>
    /// The objects an agent can back up for a job type (e.g. the SQL instances and their
    /// databases), loaded from the agent as they are browsed.
    /// </summary>
    internal class ObjectBrowseTree : IBrowseTree
    {
        private readonly IAgentInternal agent;
        private readonly JobType jobType;
        private ReadOnlyCollection<INode> rootNodes;

        internal ObjectBrowseTree(IAgentInternal agent, JobType jobType)
        {
            this.agent = agent;
            this.jobType = jobType;
        }

        public IEnumerable<INode> RootNodes
        {
            get { return rootNodes ?? (rootNodes = LoadNodes(null)); }
        }

        internal ReadOnlyCollection<INode> LoadNodes(string parentId)
        {
            return agent.BrowseObjects(jobType.OriginalValue, parentId)
                .Select(o => o.isContainer ? new ObjectContainerNode(this, o) : (INode)new ObjectNode(o))
                .ToList().AsReadOnly();
        }
    }

    /// <summary>
    /// An object of an <see cref="ObjectBrowseTree"/>.
    /// </summary>
    internal class ObjectNode : INode
    {
        private readonly BrowseObject browseObject;

        internal ObjectNode(BrowseObject browseObject)
        {
            this.browseObject = browseObject;
        }

        public string Id { get { return browseObject.id; } }

        public string DisplayName { get { return browseObject.name; } }

        public string DisplayPath { get { return browseObject.path; } }
    }

    /// <summary>
    /// An object holding other objects; its children are loaded on first use.
    /// </summary>
    internal class ObjectContainerNode : ObjectNode, IContainerNode
    {
        private readonly ObjectBrowseTree tree;
        private ReadOnlyCollection<INode> childNodes;

        internal ObjectContainerNode(ObjectBrowseTree tree, BrowseObject browseObject)
            : base(browseObject)
        {
            this.tree = tree;
        }

        public IEnumerable<INode> ChildNodes
        {
            get { return childNodes ?? (childNodes = tree.LoadNodes(Id)); }
        }
    }
}
