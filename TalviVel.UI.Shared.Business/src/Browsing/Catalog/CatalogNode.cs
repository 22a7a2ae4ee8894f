/*
 * Nodes of a CatalogBrowseTree built from catalog entries. Each node takes its name and path from
 * its entry and shares the tree's safeset id array. A container node also keeps the tree and loads
 * the items under its path the first time its children are read, then caches them so later reads
 * make no agent call.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using TalviVel.Shared.AgentAPI.SOAP;

namespace TalviVel.UI.Shared.Business.Browsing.Catalog
{
    /// <summary>
    /// An item of a safeset catalog.
    /// </summary>
    internal class CatalogNode : ICatalogNode
    {
        private readonly CatalogEntry entry;

        internal CatalogNode(CatalogBrowseTree tree, CatalogEntry entry)
        {
            this.entry = entry;
            SafesetIds = tree.SafesetIds;
        }

        /// <summary>
        /// The path also serves as the id, so a container passes it to LoadNodes as the parent
        /// path.
        /// </summary>
        public string Id { get { return entry.path; } }

        public string DisplayName { get { return entry.name; } }

        public string DisplayPath { get { return entry.path; } }

        public uint[] SafesetIds { get; private set; }
    }

    /// <summary>
    /// A catalog item holding other items; its children are loaded on first use.
    /// </summary>
    internal class CatalogContainerNode : CatalogNode, IContainerNode
    {
        private readonly CatalogBrowseTree tree;
        private ReadOnlyCollection<INode> childNodes;

        internal CatalogContainerNode(CatalogBrowseTree tree, CatalogEntry entry)
            : base(tree, entry)
        {
            this.tree = tree;
        }

        public IEnumerable<INode> ChildNodes
        {
            get { return childNodes ?? (childNodes = tree.LoadNodes(Id)); }
        }
    }
}
