/*
 * Loads the list of vSphere datastores from the agent on a background thread and exposes it,
 * together with the selected datastore and loading flags, for binding. The first read of
 * VsphereDatastores starts the load and returns null. When the worker finishes, it stores the list
 * under a lock, clears the loading state and raises notifications, so the view reads the property
 * again and gets a copy. The selection is held only as an id and resolved against the current list
 * on each read, so it holds across a reload as long as a datastore with that id remains.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading;
using TalviVel.UI.Shared.Business.Agents.Vsphere;
using TalviVel.UI.Shared.Business.Agents;
using TalviVel.UI.Shared.Logging;

namespace TalviVel.WinCC.Workflows.Code
{
    public class DestinationDatastoreViewModel : ViewModelBase
    {
        private IAgent agent;
        private DestinationDatastoreType destinationDatastoreType;
        private string selectedDatastoreId;
        private ReadOnlyCollection<VsphereDatastore> destinationDatastores;
        /// <summary>
        /// Both flags are written by the worker thread and read by the bound properties, hence
        /// volatile.
        /// </summary>
        private volatile bool isDatastoreLoading;
        private volatile bool isDatastoreSelectionEnabled;
        /// <summary>
        /// Guards the assignment of the loaded list in LoadDatastores.
        /// </summary>
        object listLock;
        Thread loadDatastoresThread;

        #region Initialization
        /// <summary>
        /// Constructor
        /// </summary>
        public DestinationDatastoreViewModel(IAgent agent)
        {
            if (agent == null)
            {
                throw new ArgumentNullException("agent");
            }

            this.agent = agent;
            isDatastoreSelectionEnabled = true;
            isDatastoreLoading = false;
            listLock = new object();
        }
        #endregion Initialization

        #region Properties
        public IAgent Agent
        {
            get { return agent; }
        }

        public DestinationDatastoreType DestinationDatastoreType
        {
            get { return destinationDatastoreType; }
            set
            {
                destinationDatastoreType = value;
                OnPropertyChanged("DestinationDatastoreType");
            }
        }

        public ICollection<VsphereDatastore> VsphereDatastores
        {
            get
            {
                // Each read while the list is still null calls LoadDatastoresAsync again, which
                // aborts a load still running and starts a new one.
                if (destinationDatastores == null)
                {
                    LoadDatastoresAsync();
                    return null;
                }

                // A new list is returned on each read, so callers can change it without touching
                // the stored read-only collection.
                return new List<VsphereDatastore>(destinationDatastores);
            }
        }

        #endregion Properties

        /// <summary>
        /// Retrieves all valid datastores from the agent
        /// asynchronously.
        /// </summary>
        private void LoadDatastoresAsync()
        {
            isDatastoreLoading = true;
            isDatastoreSelectionEnabled = false;
            // The view is told to show the loading indicator and disable selection before the
            // worker starts.
            NotifyPropertiesChangedForDatastoresShowAndEnable();

            // A load that is still alive is aborted before a new load is started.
            if (loadDatastoresThread != null &&
                 loadDatastoresThread.IsAlive)
            {
                loadDatastoresThread.Abort();
            }

            loadDatastoresThread = new Thread(LoadDatastores);
            loadDatastoresThread.IsBackground = true;
            loadDatastoresThread.Start();
        }

        /// <summary>
        /// Retrieves all valid datastores from the agent
        /// </summary>
        internal void LoadDatastores()
        {
            try
            {
                lock (listLock)
                {
                    // The agent is cast to IVsphereAgent; an agent of another type throws here and
                    // goes to the catch below.
                    this.destinationDatastores = ((IVsphereAgent)this.agent).LoadVsphereDatastoreCollection(null);
                    isDatastoreLoading = false;
                    isDatastoreSelectionEnabled = true;
                }
            }
            catch (Exception exception)
            {
                // On failure the error is logged and handed to OnExceptionCaught, and the method
                // returns without raising the list notifications.
                LogManager.Logger.Error(exception, "Failed to load data stores.");
                OnExceptionCaught(exception);
                return;
            }

            // Notifications are raised after the lock is released, once the new list is stored, so
            // listeners that re-read VsphereDatastores get it.
            OnPropertyChanged("VsphereDatastores");
            NotifyPropertiesChangedForDatastoresShowAndEnable();
        }


        public virtual VsphereDatastore SelectedVsphereDatastore
        {
            get
            {
                if (!String.IsNullOrEmpty(selectedDatastoreId) && this.destinationDatastores != null)
                {
                    // The lookup compares ids; if no datastore in the current list has the stored
                    // id, the result is null.
                    return destinationDatastores.ToList().Find((foundDatastore) => foundDatastore.Id == this.selectedDatastoreId);
                }

                return null;
            }

            set
            {
                // A null value clears the selection; only the id is kept.
                this.selectedDatastoreId = value?.Id.ToString();
                OnPropertyChanged("SelectedVsphereDatastore");
            }
        }

        /// <summary>
        /// Notifies any listeners (views) that they may need to update applicable
        /// datastore show and selection properties. 
        /// </summary>
        private void NotifyPropertiesChangedForDatastoresShowAndEnable()
        {
            OnPropertyChanged("ShowDatastoreLoading");
            OnPropertyChanged("ShowDatastoreSelection");
            OnPropertyChanged("IsDatastoreSelectionEnabled");
        }

        public bool ShowDatastoreLoading
        {
            get { return isDatastoreLoading; }
        }

        public bool ShowDatastoreSelection
        {
            get { return !isDatastoreLoading; }
        }

        public bool IsDatastoreSelectionEnabled
        {
            get { return isDatastoreSelectionEnabled; }
        }
    }
}
