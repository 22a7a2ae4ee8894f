/*
 * Keeps the state of a catalog browse step: the root nodes, the nodes checked in the tree, the
 * chosen SQL instance, and a list of restore selection items bound to a grid.
 * ConstructRestoreSelectionItems turns selected nodes into items through a factory and appends
 * only those not already present. Remove takes items out of the list from a UI selection list, and
 * both methods then announce RestoreSelectedItems. ResetRestoreSelectionItems empties the item
 * list, and ResetRootNodes sets the root nodes back to null.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using TalviVel.UI.Shared.Business.Browsing;
using TalviVel.UI.Shared.Business.Jobs;
using TalviVel.UI.Shared.Business.Jobs.Restore;
using System.Collections;

namespace TalviVel.WinCC.Workflows.Code
{
    public class CatalogBrowseViewModel : ViewModelBase, ICatalogBrowseViewModel
    {
        private ReadOnlyCollection<INode> checkedNodes;
        private IEnumerable<INode> rootNodes; 
        private IContainerNode sqlInstance;

        /// <summary>
        /// Created once and never replaced, so a view bound to RestoreSelectedItems keeps the same
        /// collection across clears and additions.
        /// </summary>
        private ObservableCollection<RestoreSelectionItem> restoreSelectedItems = new ObservableCollection<RestoreSelectionItem>();
        private bool matchSelectionGridToRestoreMode = true;

        public CatalogBrowseViewModel()
        {

        }

        public CatalogBrowseViewModel(WinCCWizardModel wizardModel)
            : base(wizardModel)
        {
        }

        public void ResetRestoreSelectionItems()
        {
            restoreSelectedItems.Clear();
        }

        public void ResetRootNodes()
        {
            rootNodes = null;
        }

        public bool MatchSelectionGridToRestoreMode
        {
            get { return matchSelectionGridToRestoreMode; }
            set { matchSelectionGridToRestoreMode = value; }
        }

        public IEnumerable<INode> Nodes
        {
            get
            {
                return rootNodes;
            }
        }

        public void ConstructRestoreSelectionItems(ReadOnlyCollection<INode> selectedNodes, SelectionItemType selectionType)
        {
            // One factory per call, so every item built in this pass gets the same selectionType.
            var factory = new RestoreSelectionItemFactory(selectionType);

            foreach (INode node in selectedNodes)
            {
                // Each node is cast with as, so a node that is not an ICatalogNode reaches the
                // factory as null.
                RestoreSelectionItem item = factory.Create(node as ICatalogNode);
                // The duplicate check uses the item's Equals, so selecting the same node twice
                // adds a single item.
                if (!ListContains(item))
                {
                    restoreSelectedItems.Add(item);
                }
            }

            OnPropertyChanged("RestoreSelectedItems");
        }

        private bool ListContains(RestoreSelectionItem currentSelectedItem)
        {
            foreach (RestoreSelectionItem item in restoreSelectedItems)
            {
                if (item.Equals(currentSelectedItem))
                {
                    return true;
                }
            }
            return false;
        }

        public void Remove(IList selectedItems)
        {
            // Copying to an array first means removals from restoreSelectedItems cannot disturb
            // the enumeration, even if selectedItems is bound to the same grid. Every element must
            // be a RestoreSelectionItem, or CopyTo throws.
            RestoreSelectionItem[] itemsToRemove = new RestoreSelectionItem[selectedItems.Count];
            selectedItems.CopyTo(itemsToRemove, 0);

            for (int i = 0; i < itemsToRemove.Length; i++)
            {
                this.restoreSelectedItems.Remove(itemsToRemove[i]);
            }

            OnPropertyChanged("RestoreSelectedItems");
        }

        public ObservableCollection<RestoreSelectionItem> RestoreSelectedItems
        {
            get { return restoreSelectedItems; }
        }

        /// <summary>
        /// Unlike SqlInstance, setting this raises no change notification.
        /// </summary>
        public ReadOnlyCollection<INode> CheckedNodes
        {
            get
            {
                return this.checkedNodes;
            }

            set
            {
                this.checkedNodes = value;
            }
        }

        public IContainerNode SqlInstance
        {
            get
            {
                return sqlInstance;
            }
            set
            {
                sqlInstance = value;
                OnPropertyChanged("SqlInstance");
            }
        }
    }
}
