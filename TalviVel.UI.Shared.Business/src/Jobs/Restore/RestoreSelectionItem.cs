using System;
using System.Linq;
using TalviVel.UI.Shared.Business.Browsing;

namespace TalviVel.UI.Shared.Business.Jobs.Restore
{
    /// <summary>
    /// A catalog item chosen for restore.
    /// </summary>
    public class RestoreSelectionItem : BusinessObject
    {
        internal RestoreSelectionItem(ICatalogNode node, SelectionItemType itemType)
        {
            Node = node;
            ItemType = itemType;
        }

        public ICatalogNode Node { get; private set; }

        public SelectionItemType ItemType { get; private set; }

        /// <summary>
        /// Equal when both stand for the same node of the same safesets' catalog.
        /// </summary>
        public override bool Equals(object obj)
        {
            var that = obj as RestoreSelectionItem;
            return that != null && that.Node.Id == Node.Id && that.Node.SafesetIds.SequenceEqual(Node.SafesetIds);
        }

        public override int GetHashCode()
        {
            return Node.Id == null ? 0 : Node.Id.GetHashCode();
        }
    }

    /// <summary>
    /// Builds restore selection items of one kind.
    /// </summary>
    public class RestoreSelectionItemFactory
    {
        private readonly SelectionItemType itemType;

        public RestoreSelectionItemFactory(SelectionItemType itemType)
        {
            this.itemType = itemType;
        }

        /// <summary>
        /// Only a catalog node can be restored; null throws.
        /// </summary>
        public RestoreSelectionItem Create(ICatalogNode node)
        {
            if (node == null)
            {
                throw new ArgumentNullException("node");
            }
            return new RestoreSelectionItem(node, itemType);
        }
    }
}
