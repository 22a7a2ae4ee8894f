/*
 * Holds the state of a safeset-selection step for a restore: which safeset is chosen, whether its
 * encryption password is asked for, and where the safeset is read from. The constructor fills the
 * location list with the vault first and a local location second, selects the vault, and
 * preselects the safeset with the latest BackupTime. Setting SelectedSafesetId or SelectedSafeset
 * updates the password and warning flags the view binds to, and editing a password clears any
 * warning. DownloadCatalogsAsync runs DownloadCatalogs on a background thread. That thread polls
 * the job's download process and reports through the completed or failed event, which it raises
 * itself.
 */
using System;
using System.Collections.Generic;
using TalviVel.UI.Shared.Business;
using TalviVel.UI.Shared.Business.Agents;
using TalviVel.UI.Shared.Business.Browsing;
using TalviVel.UI.Shared.Business.Common;
using TalviVel.UI.Shared.Business.Jobs;
using TalviVel.UI.Shared.Business.Jobs.Restore;
using TalviVel.UI.Shared.Business.Processes;
using TalviVel.UI.Shared.Business.Utils;
using TalviVel.UI.Shared.Business.Vaults;
using TalviVel.UI.Shared.Logging;
using TalviVel.UI.Shared.Business.Jobs.Restore.VSphere;
using System.Threading;
using System.Linq;
using TalviVel.UI.Shared.Resources;
using TalviVel.UI.Shared.WizardFramework.UI.Pages;

namespace TalviVel.WinCC.Workflows.Code
{
    /// <summary>
    /// Model object for WinCC restore 
    /// </summary>
    public class VRASelectSafesetViewModel : ViewModelBase
    {
        #region Fields
        #region Agent
        private IAgent agent;
        #endregion

        #region Job
        private Vault vault;

        private IJob job;
        #endregion

        #region Safesets
        private IEnumerable<Safeset> safesets;
        #endregion

        #region Restore options.
        AbstractRestoreOptions restoreOptions;
        #endregion

        #region Source Location data

        /// <summary>
        /// Built once by SetAvailableSafesetLocations, with the vault location at index 0 and a
        /// local location at index 1.
        /// </summary>
        private List<SafesetLocation> availableSafesetLocations;

        /// <summary>
        /// Bound password text. DownloadCatalogs passes restoreOptions.Password to the job, not
        /// this value.
        /// </summary>
        private string password;

        public delegate void DownloadCatalogsFromVaultCompletedHandler();
        /// <summary>
        /// Raised from the download worker thread, so handlers that touch the UI must marshal to
        /// it. It is also raised for catalog-browsing failures other than an expired transaction
        /// log.
        /// </summary>
        public event DownloadCatalogsFromVaultCompletedHandler DownloadCatalogsFromVaultCompleted;

        public delegate void DownloadCatalogsFromVaultFailedHandler(Exception err);
        /// <summary>
        /// Raised from the worker thread after logging, with the exception that ended the download.
        /// </summary>
        public event DownloadCatalogsFromVaultFailedHandler DownloadCatalogsFromVaultFailed;
        #endregion

        private string passwordVerify;

        private bool isPasswordEncryptionVisible;

        private bool isSafesetWarningVisible;

        private string safesetWarningText;

        /// <summary>
        /// Decimal text of a safeset Id. AutoSelectMostRecentSafeset writes it directly, and the
        /// property setter parses it back with UInt32.Parse.
        /// </summary>
        private string selectedSafesetId;

        private string encryptionInfoText;

        private bool isPasswordHintButtonVisible;

        private bool isAlternateSafesetLocationVisible;

        /// <summary>
        /// Starts true and changes only through its property, which raises no change notification.
        /// </summary>
        private bool isCatalogDownloaded = true;

        private bool isSafesetComboboxEmpty;

        private string alternateSafesetLocationPath;

        /// <summary>
        /// The single download worker; starting a new download or aborting ends the running one.
        /// </summary>
        private Thread downloadCatalogsThread;

        private Uri applianceManagementConsoleURL;

        #region PROPERTIES
        private BrowseDialogModel browseDialogModel;

        private Safeset selectedSafeset;

        private SafesetLocation selectedSafesetLocation;

        /// <summary>
        /// Created in the constructor from the vault's reference, before
        /// SetAvailableSafesetLocations, which adds this same instance to the list and selects it.
        /// </summary>
        private SafesetLocation vaultSafesetLocation;
        #endregion

        #endregion

        #region Constructors

        /// <summary>
        /// Order matters here. vaultSafesetLocation must exist before the location list is built,
        /// because selecting a location reads its LocationType. job and safesets must be stored
        /// before AutoSelectMostRecentSafeset, whose selection reads the job's password hint for an
        /// encrypted safeset.
        /// </summary>
        public VRASelectSafesetViewModel(IAgent agent, Vault vault, IJob job, IEnumerable<Safeset> safesets, AbstractRestoreOptions restoreOptions)
        {            
            if (agent == null) throw new ArgumentNullException("agent");
            this.agent = agent;

            if (vault == null) throw new ArgumentNullException("vault");
            this.vault = vault;
            vaultSafesetLocation = new SafesetLocation(SafesetLocationType.VAULT, this.vault.VaultReference.ToString());

            if (job == null) throw new ArgumentNullException("job");
            this.job = job;
            SetAvailableSafesetLocations();

            if (safesets == null) throw new ArgumentNullException("safesets");
            this.safesets = safesets;

            if (restoreOptions == null) throw new ArgumentNullException("restoreOptions");
            this.restoreOptions = restoreOptions;

            // These flags are reset before the auto-selection, which may turn the password area
            // back on for an encrypted safeset.
            this.isPasswordEncryptionVisible = false;
            this.isSafesetWarningVisible = false;
            this.isAlternateSafesetLocationVisible = false;

            AutoSelectMostRecentSafeset();

            browseDialogModel = new BrowseDialogModel(agent);
        }

        private void SetAvailableSafesetLocations()
        {
            availableSafesetLocations = new List<SafesetLocation>();
            SafesetLocation localSafesetLocation = new SafesetLocation(SafesetLocationType.LOCAL);
            availableSafesetLocations.Add(vaultSafesetLocation);
            availableSafesetLocations.Add(localSafesetLocation);
            // Goes through the property setter, so IsAlternateSafesetLocationVisible becomes false
            // for the vault type.
            SelectedSafesetLocation = vaultSafesetLocation;
        }

        /// <summary>
        /// Returns the selection to the vault location, which hides the alternate path. It raises
        /// notifications for both the selection and the list so a bound selector refreshes.
        /// </summary>
        public void SetDefaultAvailableSafesetLocationToVault()
        {
            SelectedSafesetLocation = vaultSafesetLocation;
            OnPropertyChanged("SelectedSafesetLocation");
            OnPropertyChanged("AvailableSafesetLocations");
        }

        /// <summary>
        /// Returns true when the vSphere restore mode does not correspond to the given RestoreMode:
        /// VM pairs with VirtualMachines, VMDK with VirtualDiskFiles and FILE with FileFolders. For
        /// example, VMDK with FileFolders gives true, and any other RestoreMode value gives false.
        /// </summary>
        public Boolean IsRestoreModeChanged(VSphereRestoreMode vsphereRestoreMode, RestoreMode restoreMode)
        {
            Boolean result = false;
            switch (restoreMode)
            {
                case RestoreMode.VM:
                    {
                        result = (vsphereRestoreMode != VSphereRestoreMode.VirtualMachines);
                        break;
                    }
                case RestoreMode.VMDK:
                    {
                        result = (vsphereRestoreMode != VSphereRestoreMode.VirtualDiskFiles);
                        break;
                    }
                case RestoreMode.FILE:
                    {
                        result = (vsphereRestoreMode != VSphereRestoreMode.FileFolders);
                        break;
                    }
                default:
                    {
                        return result;
                    }
            }
            return result;
        }

        private void AutoSelectMostRecentSafeset()
        {
            // The lambda runs only when the list has items, so Max is never evaluated on an empty
            // collection and nothing is selected. If several safesets share the latest BackupTime,
            // the first in enumeration order wins; the maximum is recomputed for each item
            // checked.
            var mostRecentSafeset = this.Safesets.ToList()
                            .FirstOrDefault(item => item.BackupTime == (this.Safesets.ToList().Max(safeset => safeset.BackupTime)));
            if (mostRecentSafeset != null)
            {
                this.SelectedSafeset = mostRecentSafeset;
                // Set on the field, not the property, so no parsing, lookup or notification
                // happens here.
                this.selectedSafesetId = mostRecentSafeset.Id.ToString();
            }
        }
        #endregion

        #region View Properties

        public IAgent Agent
        {
            get { return agent; }
        }

        public Vault Vault
        {
            get { return vault; }
        }

        public IEnumerable<Safeset> Safesets
        {
            get { return safesets; }
        }

        public Safeset SelectedSafeset
        {
            get
            {
                return selectedSafeset;
            }
            set
            {
                // Null is rejected because the encryption flags below read the safeset.
                if (value == null)
                {
                    throw new ArgumentNullException("SelectedSafeset");
                }

                this.selectedSafeset = value;
                // Only an encrypted safeset updates the info text and the hint flag. For an
                // unencrypted one, only the visibility flag changes and the other two keep their
                // earlier values.
                IsPasswordEncryptionVisible = selectedSafeset.IsEncrypted;

                if (IsPasswordEncryptionVisible == true)
                {
                    EncryptionInfoText = Messages.EncryptionInfoTextPasswordRequired;
                    IsPasswordHintButtonVisible = !string.IsNullOrEmpty(job.EncryptionOptions.PasswordHint);
                }
                // Setting the text to null also hides the warning through SafesetWarningText's
                // setter.
                SafesetWarningText = null;
                OnPropertyChanged("SelectedSafeset");
            }
        }

        public string SelectedSafesetId
        {
            get { return selectedSafesetId; }
            set
            {
                // A null or empty value marks the combo box empty and hides the password area,
                // leaving the stored id unchanged.
                if (!string.IsNullOrEmpty(value))
                {
                    selectedSafesetId = value;
                    try
                    {
                        // UInt32.Parse runs per item inside the lambda. Text such as "abc" or "-1"
                        // throws and lands in the catch below, while an empty Safesets never
                        // parses and falls into the not-found branch.
                        Safeset selectedSafeset = Safesets.Where(s => s.Id == UInt32.Parse(value)).FirstOrDefault();
                        if (selectedSafeset == null)
                        {
                            // An id with no matching safeset shows the password fields emptied,
                            // with the no-password-required text and no hint button.
                            IsPasswordEncryptionVisible = true;
                            Password = null;
                            PasswordVerify = null;
                            EncryptionInfoText = Messages.EncryptionInfoTextNoPasswordRequired;
                            IsPasswordHintButtonVisible = false;
                        }
                        else
                        {
                            SelectedSafeset = selectedSafeset;
                        }

                        IsSafesetComboboxEmpty = false;
                        OnPropertyChanged("SelectedSafesetId");
                    }
                    catch (Exception)
                    {
                        // Unparsable input leaves the id stored but raises no SelectedSafesetId
                        // notification.
                        IsPasswordEncryptionVisible = true;
                        IsSafesetComboboxEmpty = false;
                    }

                }
                else
                {
                    IsPasswordEncryptionVisible = false;
                    IsSafesetComboboxEmpty = true;
                }
            }
        }

        public bool IsSafesetComboboxEmpty
        {
            get { return isSafesetComboboxEmpty; }
            set
            {
                this.isSafesetComboboxEmpty = value;
                OnPropertyChanged("IsSafesetComboboxEmpty");
            }
        }

        public string Password
        {
            get { return password; }
            set
            {
                password = value;
                // Any edit to a password field clears the current warning.
                SafesetWarningText = null;
                OnPropertyChanged("Password");
            }
        }

        public string PasswordVerify
        {
            get { return passwordVerify; }
            set
            {
                this.passwordVerify = value;
                SafesetWarningText = null;
                OnPropertyChanged("PasswordVerify");
            }
        }

        public bool IsPasswordEncryptionVisible
        {
            get { return isPasswordEncryptionVisible; }
            set
            {
                this.isPasswordEncryptionVisible = value;
                OnPropertyChanged("IsPasswordEncryptionVisible");
            }
        }

        public bool IsSafesetWarningVisible
        {
            get { return isSafesetWarningVisible; }
            set
            {
                this.isSafesetWarningVisible = value;
                OnPropertyChanged("IsSafesetWarningVisible");
            }
        }

        public string SafesetWarningText
        {
            get { return safesetWarningText; }
            set
            {
                safesetWarningText = value;
                // Any non-null text, even an empty string, shows the warning; null hides it.
                IsSafesetWarningVisible = value != null;
                OnPropertyChanged("SafesetWarningText");
            }
        }

        public string EncryptionInfoText
        {
            get { return encryptionInfoText; }
            set
            {
                encryptionInfoText = value;
                OnPropertyChanged("EncryptionInfoText");
            }
        }

        public bool IsPasswordHintButtonVisible
        {
            get { return isPasswordHintButtonVisible; }
            set
            {
                this.isPasswordHintButtonVisible = value;
                OnPropertyChanged("IsPasswordHintButtonVisible");
            }
        }

        public SafesetLocation SelectedSafesetLocation
        {
            get { return selectedSafesetLocation; }
            set
            {
                selectedSafesetLocation = value;
                // The value must be non-null because its LocationType is read. Only the local type
                // shows the alternate path input.
                IsAlternateSafesetLocationVisible = selectedSafesetLocation.LocationType == SafesetLocationType.LOCAL;
                OnPropertyChanged("SelectedSafesetLocation");
            }
        }

        public bool IsAlternateSafesetLocationVisible
        {
            get { return isAlternateSafesetLocationVisible; }
            set
            {
                this.isAlternateSafesetLocationVisible = value;
                OnPropertyChanged("IsAlternateSafesetLocationVisible");
            }
        }

        public string AlternateSafesetLocationPath
        {
            get { return alternateSafesetLocationPath; }
            set
            {
                alternateSafesetLocationPath = value;
                // Writes into the currently selected location object, the same instance held in
                // AvailableSafesetLocations. With the local location selected, the path becomes
                // its InternalName.
                SelectedSafesetLocation.InternalName = value;
                OnPropertyChanged("AlternateSafesetLocationPath");
            }
        }

        public INode SelectedNode
        {
            set
            {
                // A node picked in the browse dialog becomes the alternate path through its
                // DisplayPath.
                AlternateSafesetLocationPath = value.DisplayPath;
            }
        }

        public List<SafesetLocation> AvailableSafesetLocations
        {
            get
            {
                return availableSafesetLocations;
            }
        }

        public bool IsCatalogDownloaded
        {
            get
            {
                return isCatalogDownloaded;
            }
            set
            {
                // No change notification is raised, so bindings do not see updates.
                this.isCatalogDownloaded = value;
            }
        }

        public bool IsMount
        {
            // Requires restoreOptions to be a VSphereRestoreOptions, since the cast throws
            // otherwise. The result is true only for file-and-folder restores.
            get { return ((VSphereRestoreOptions)restoreOptions).RestoreMode == VSphereRestoreMode.FileFolders; }
        }

        public bool IsApplianceManagementConsoleURLAvailable
        {
            get
            {
                // Reading the URL here triggers the lazy fetch from the agent.
                if (this.ApplianceManagementConsoleURL != null)
                {
                    return true;
                }
                return false;
            }
        }

        public Uri ApplianceManagementConsoleURL
        {
            get
            {
                // Only a non-null result is cached, so while the agent reports none, each read
                // queries agent.SystemInfo again.
                if (this.applianceManagementConsoleURL == null)
                {
                    this.applianceManagementConsoleURL = agent.SystemInfo.ApplianceManagementConsoleURL;
                }
                return applianceManagementConsoleURL;
            }
        }
        #endregion

        #region Public methods

        /// <summary>
        /// Aborts the download while its worker is alive, also while it sleeps between polls.
        /// </summary>
        public void AbortDownloadCatalogsAsync()
        {
            if (downloadCatalogsThread != null && downloadCatalogsThread.IsAlive)
            {
                downloadCatalogsThread.Abort();
            }
        }

        public void DownloadCatalogsAsync()
        {
            // Any running worker is aborted first, so only one download is in flight and the
            // replaced worker reports nothing.
            if (downloadCatalogsThread != null && downloadCatalogsThread.IsAlive)
            {
                downloadCatalogsThread.Abort();
            }
            downloadCatalogsThread = new Thread(DownloadCatalogs);
            // A background thread does not keep the process alive if the application exits
            // mid-download.
            downloadCatalogsThread.IsBackground = true;
            downloadCatalogsThread.Start();
        }

        public BrowseDialogModel BrowseDialogModel
        {
            get
            {
                return browseDialogModel;
            }
        }
        #endregion

        #region Private methods

        /// <summary>
        /// Runs on the worker thread. It starts the vault download for the single selected safeset,
        /// polls its progress once a second until the process ends, then loads the catalog browse
        /// tree for that safeset before signalling completion. A null or non-numeric
        /// SelectedSafesetId makes UInt32.Parse throw, which is reported through the failed event.
        /// </summary>
        internal void DownloadCatalogs()
        {
            try
            {
                // restoreOptions.Password is used here, not this model's Password property.
                int downloadCatalogProcessID = job.DownloadCatalogFromVault(new UInt32[] { UInt32.Parse(SelectedSafesetId) }, restoreOptions.Password);
                Progress downloadCatalogProcess = job.LoadProcessProgress(downloadCatalogProcessID);
                while (downloadCatalogProcess.IsAlive)
                {
                    // The progress object is reloaded each second. The loop ends once IsAlive is
                    // false, without checking how the process ended.
                    Thread.Sleep(1000);
                    downloadCatalogProcess = job.LoadProcessProgress(downloadCatalogProcessID);
                }
                // Any error from loading the tree skips the completed event and goes to the catch
                // blocks.
                var browseNodes = job.GetCatalogBrowseTree(UInt32.Parse(SelectedSafesetId), null).RootNodes;
                if (DownloadCatalogsFromVaultCompleted != null)
                {
                    DownloadCatalogsFromVaultCompleted();
                }
            }
            catch (CatalogBrowsingBusinessException ex)
            {
                // Only an expired transaction log counts as a failure; any other catalog-browsing
                // reason is reported as completed.
                if (ex.Reason == CatalogBrowsingBusinessException.ReasonType.TransactionLogExpired)
                {
                    LogManager.Logger.Error(ex, "Failed to download catalog");
                    if (DownloadCatalogsFromVaultFailed != null)
                    {
                        DownloadCatalogsFromVaultFailed(ex);
                    }
                }
                else
                {
                    if (DownloadCatalogsFromVaultCompleted != null)
                    {
                        DownloadCatalogsFromVaultCompleted();
                    }
                }

            }
            catch (ThreadAbortException)
            {
                // The download was cancelled or replaced by a new one, so it reports nothing.
            }
            catch (Exception ex)
            {
                // Every other error is logged and passed to the failed event; with no subscribers
                // it is only logged.
                LogManager.Logger.Error(ex, "Failed to download catalog");
                if (DownloadCatalogsFromVaultFailed != null)
                {
                    DownloadCatalogsFromVaultFailed(ex);
                }
            }
        }
        #endregion
    }
}
