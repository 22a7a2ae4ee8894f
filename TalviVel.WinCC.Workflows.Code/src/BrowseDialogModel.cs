/*
 * Holds the state a folder-browse dialog binds to for one agent: the selected node, a display path
 * derived from that node's id, two loading flags, and a management console link fetched lazily
 * from the agent's system info. Setters raise property-change notifications through the base class
 * so a bound view refreshes. SelectedNode also announces SelectedNodeFullPath because that value
 * is computed from it. The console link is shown only when its flag is set and the agent reports a
 * URL.
 */
using System;
using TalviVel.UI.Shared.Business.Agents;
using TalviVel.UI.Shared.Business.Browsing;

namespace TalviVel.WinCC.Workflows.Code
{
    public class BrowseDialogModel : ViewModelBase
    {
        private readonly IAgent agent;
        private INode selectedNode;
        private bool isRootNodesLoading;
        private bool isTreeViewNodesLoading;
        private Uri applianceManagementConsoleURL;
        private bool showApplianceManagementConsoleURL;

        /// <summary>
        /// Marker searched for in node ids; SelectedNodeFullPath returns only the text after its
        /// first occurrence.
        /// </summary>
        private const string REMOTE_PATH = "/mnt/remote/";

        public BrowseDialogModel(IAgent agent)
        {
            // A null agent is rejected here because ApplianceManagementConsoleURL later reads
            // agent.SystemInfo without checking it.
            if (agent == null)
            {
                throw new ArgumentNullException("agent");
            }

            this.agent = agent;
            // Root nodes start in the loading state, while tree-view expansion loading and the
            // console link start off.
            this.isRootNodesLoading = true;
            this.isTreeViewNodesLoading = false;
            this.showApplianceManagementConsoleURL = false;
        }

        public INode SelectedNode
        {
            get { return selectedNode; }
            set
            {
                selectedNode = value;
                OnPropertyChanged("SelectedNode");
                // SelectedNodeFullPath has no setter of its own, so its notification is raised
                // whenever its source changes.
                OnPropertyChanged("SelectedNodeFullPath");
            }
        }

        public string SelectedNodeFullPath
        {
            get
            {
                string selectedStoragePath = String.Empty;

                if (selectedNode != null)
                {
                    // Example: id "host:/mnt/remote/share/dir" gives "share/dir". An id without
                    // the marker is returned whole, and no selection yields an empty string.
                    int idx = selectedNode.Id.IndexOf(REMOTE_PATH);
                    selectedStoragePath = (idx == -1) ? selectedNode.Id : selectedNode.Id.Substring(idx + REMOTE_PATH.Length);
                }

                return selectedStoragePath;
            }
        }

        public bool ShowTreeViewNodesLoading
        {
            get { return isTreeViewNodesLoading; }
            set
            {
                isTreeViewNodesLoading = value;
                OnPropertyChanged("ShowTreeViewNodesLoading");
            }
        }

        public bool ShowRootNodesLoading
        {
            get { return isRootNodesLoading; }
            set
            {
                isRootNodesLoading = value;
                OnPropertyChanged("ShowRootNodesLoading");
            }
        }

        public bool ShowApplianceManagementConsoleURL
        {
            get
            {
                // Setting the flag alone is not enough: while the agent reports no URL, this stays
                // false.
                return showApplianceManagementConsoleURL && IsApplianceManagementConsoleURLAvailable;
            }

            set
            {
                if (showApplianceManagementConsoleURL != value)
                {
                    showApplianceManagementConsoleURL = value;
                }

                // The notification is raised on every set, even when the value did not change.
                OnPropertyChanged("ShowApplianceManagementConsoleURL");
            }
        }

        public bool IsApplianceManagementConsoleURLAvailable
        {
            get 
            { 
                return (ApplianceManagementConsoleURL != null); 
            }
        }

        public Uri ApplianceManagementConsoleURL
        {
            get
            {
                // The URL is fetched from the agent on first read and cached; while the agent
                // returns null, each read asks again.
                if (applianceManagementConsoleURL == null)
                {
                    applianceManagementConsoleURL = agent.SystemInfo.ApplianceManagementConsoleURL;
                }

                return applianceManagementConsoleURL;
            }
        }
    }
}
