/*
 * Supports choosing a destination SQL Server instance and how to authenticate to it, starting from
 * credentials copied from the wizard model. Reading TargetSqlInstances while no list exists starts
 * a background load of the agent's SQL Server browse tree. The worker stores the tree's root nodes
 * under a lock, restores the selection by matching the remembered display name, and raises
 * notifications so the view re-reads the list. NT and SQL authentication are one stored boolean
 * exposed as two opposite properties for radio buttons.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using TalviVel.UI.Shared.Business.Agents;
using TalviVel.UI.Shared.Business.Browsing;
using TalviVel.UI.Shared.Business.Browsing.SQL;
using TalviVel.UI.Shared.Business.Jobs;
using TalviVel.UI.Shared.Logging;

namespace TalviVel.WinCC.Workflows.Code
{
    public class DestinationSqlInstanceViewModel : ViewModelBase
    {
        public string Username { get; set; }
        public string Password { get; set; }
        public string Domain { get; set; }

        private SQLAuthenticationType sqlAuthenticationType;
        private volatile bool isSqlInstanceSelectionEnabled = true;
        IEnumerable<INode> sqlInstances;
        object listLock = new object();
        volatile bool isSqlInstanceLoading;
        private bool isNTAuth = true;
        private Thread loadSqlInstancesThread;
        private IContainerNode selectedSqlInstance;
        private string selectedInstanceName;

        public DestinationSqlInstanceViewModel()
        {
        }

        public DestinationSqlInstanceViewModel(WinCCWizardModel wizardModel)
            : base(wizardModel)
        {
            // The three credential properties start as the wizard's values and can be replaced
            // afterwards through their setters.
            Username = ParentModel.User;
            Password = ParentModel.Password;
            Domain = ParentModel.Domain;
        }

        public IAgent Agent
        {
            get { return this.ParentModel.Agent; }
        }

        public SQLAuthenticationType SQLAuthenticationType
        {
            get { return this.sqlAuthenticationType; }
            set
            {
                sqlAuthenticationType = value;
                OnPropertyChanged("SQLAuthenticationType");
            }
        }

        public IEnumerable<INode> TargetSqlInstances
        {
            get
            {
                if (sqlInstances == null)
                {
                    LoadSqlInstancesAsync();
                }
                // On first read this returns null while the load runs; the view gets the list
                // after the TargetSqlInstances notification.
                return sqlInstances;
            }
        }

        public void LoadSqlInstancesAsync()
        {
            isSqlInstanceLoading = true;
            isSqlInstanceSelectionEnabled = false;
            NotifyPropertiesChangedForSqlInstancesShowAndEnable();

            // A load still alive is aborted before a new thread is started.
            if (loadSqlInstancesThread?.IsAlive == true)
            {
                loadSqlInstancesThread.Abort();
            }

            loadSqlInstancesThread = new Thread(this.LoadSqlInstances) { IsBackground = true };
            loadSqlInstancesThread.Start();
        }

        private void LoadSqlInstances()
        {
            try
            {
                lock (listLock)
                {
                    // The browse tree is requested for the SqlServer2012 job type, and its root
                    // nodes are the instances offered.
                    this.sqlInstances = this.Agent.GetObjectBrowseTree(JobType.SqlServer2012).RootNodes;
                    isSqlInstanceLoading = false;
                    isSqlInstanceSelectionEnabled = true;

                    // The match ignores case, so a selection made before a reload is picked again
                    // from the new node objects; with no match the selection becomes null. The
                    // cast requires the matched node to be an IContainerNode, and no
                    // SelectedSqlInstance notification is raised here.
                    selectedSqlInstance = (IContainerNode)new List<INode>(sqlInstances).Find((item) => String.Compare(item.DisplayName, selectedInstanceName, true) == 0);
                }

            }
            catch (Exception exception)
            {
                LogManager.Logger.Error(exception, "Failed to load SQL Server Instances.");
                OnExceptionCaught(exception);
                return;
            }

            OnPropertyChanged("TargetSqlInstances");
            NotifyPropertiesChangedForSqlInstancesShowAndEnable();
        }

        public IContainerNode SelectedSqlInstance
        {
            get { return this.selectedSqlInstance; }
            set
            {
                if (value != selectedSqlInstance)
                {
                    selectedSqlInstance = value;
                    // The name is kept separately so LoadSqlInstances can find the same instance
                    // again after a reload; a null value clears it.
                    selectedInstanceName = value?.DisplayName;
                    OnPropertyChanged("SelectedSqlInstance");
                }
            }
        }

        private void NotifyPropertiesChangedForSqlInstancesShowAndEnable()
        {
            OnPropertyChanged("ShowSqlInstanceLoading");
            OnPropertyChanged("ShowSqlInstanceSelection");
            OnPropertyChanged("IsSqlInstanceSelectionEnabled");
        }

        public bool ShowSqlInstanceLoading
        {
            get { return isSqlInstanceLoading; }
        }

        public bool ShowSqlInstanceSelection
        {
            get { return !isSqlInstanceLoading; }
        }

        public bool IsSqlInstanceSelectionEnabled
        {
            get { return isSqlInstanceSelectionEnabled; }
        }

        public bool IsNTAuthentication
        {
            get
            {
                return isNTAuth;
            }
            set
            {
                if (isNTAuth != value)
                {
                    isNTAuth = value;
                    OnPropertyChanged("IsNTAuthentication");
                    OnPropertyChanged("IsSQLAuthentication");
                }
            }
        }

        public bool IsSQLAuthentication
        {
            get
            {
                return !isNTAuth;
            }
            set
            {
                // Example: with NT authentication on, setting this to true turns isNTAuth off. A
                // value that already matches the current state changes nothing and raises no
                // event.
                if (isNTAuth == value)
                {
                    isNTAuth = !value;
                    OnPropertyChanged("IsNTAuthentication");
                    OnPropertyChanged("IsSQLAuthentication");
                }
            }
        }
    }
}
