/*
 * Holds job options shared by wizard steps: log detail level, bandwidth use, share credentials and
 * a mount timeout, plus warning flags the view shows when input fails a check. The share user name
 * and password setters work with ShowDefaultPasswordHint: a change to either turns the hint off,
 * and a user-name change made while the hint is on also blanks the password. MountTimeout stores
 * only values that pass ValidateSaveData.ValidateMountTimeout; a rejected value leaves the stored
 * one in place and raises the warning instead. ResetProperties restores the defaults through the
 * setters so bound views are notified.
 */
using System;
using System.Collections.Generic;
using TalviVel.UI.Shared.Business;
using TalviVel.UI.Shared.Business.Jobs;
using TalviVel.UI.Shared.Business.Jobs.Log;
using TalviVel.UI.Shared.Resources;

namespace TalviVel.WinCC.Workflows.Code
{
    public class OptionsViewModel : ViewModelBase
    {
        private IJob job;
        /// <summary>
        /// These defaults match ResetProperties, except that the share credentials start null here
        /// rather than set to the default text.
        /// </summary>
        private LogDetailLevel selectedLogDetailLevel = LogDetailLevel.Summary;
        private bool useAllAvailableBandwidth = true;
        private string shareUserName;
        private string sharePassword;
        private string mountTimeout = "5";
        private bool showDefaultPasswordHint = true;
        private bool showMountTimeoutWarning;
        private bool showUserNameWarning;
        private bool showPasswordWarning;

        public OptionsViewModel()
        {
        }

        public OptionsViewModel(WinCCWizardModel wizardModel)
            : base(wizardModel)
        {
            // The job is required because LogDetailLevels reads its log options.
            if (ParentModel.Job == null)
            {
                throw new ArgumentNullException("job");
            }
            job = ParentModel.Job;
        }

        public void ResetProperties()
        {
            // Values are set through the properties rather than the fields, so notifications are
            // raised and the setters' checks run.
            this.SelectedLogDetailLevel = LogDetailLevel.Summary;
            this.UseAllAvailableBandwidth = true;
            this.ShareUserName = Messages.Default_UsernamePassword;
            this.SharePassword = Messages.Default_UsernamePassword;
            // This must come after the two credential setters, since both of them turn the hint
            // off.
            this.ShowDefaultPasswordHint = true;
            this.MountTimeout = "5";
        }

        public IEnumerable<LogDetailLevel> LogDetailLevels
        {
            get
            {
                // The offered levels are read from the job's log options on each access.
                return job.LogOptions.AllowableDetailLevels;
            }
        }

        public LogDetailLevel SelectedLogDetailLevel
        {
            get { return this.selectedLogDetailLevel; }
            set
            {
                // Equal levels do not raise a change notification.
                if (this.selectedLogDetailLevel != value)
                {
                    this.selectedLogDetailLevel = value;
                    OnPropertyChanged("SelectedLogDetailLevel");
                }
            }
        }

        public bool UseAllAvailableBandwidth
        {
            get { return useAllAvailableBandwidth; }
            set
            {
                useAllAvailableBandwidth = value;
                OnPropertyChanged("UseAllAvailableBandwidth");
            }
        }

        public string ShareUserName
        {
            get { return shareUserName; }
            set
            {
                if (shareUserName != value)
                {
                    // While the hint is on, the first different user name turns it off and clears
                    // the password through its setter, so the default password text is not kept
                    // with a new name.
                    if (ShowDefaultPasswordHint == true)
                    {
                        ShowDefaultPasswordHint = false;
                        SharePassword = string.Empty;
                    }

                    shareUserName = value;

                    // The warning is recomputed on each change; the value is stored whether or not
                    // it contains non-alphanumeric characters.
                    if (ValidateSaveData.ContainsNonAlphaNumeric(value) == true)
                    {
                        ShowUserNameWarning = true;
                    }
                    else
                    {
                        ShowUserNameWarning = false;
                    }
                    OnPropertyChanged("ShareUserName");
                }
            }
        }

        public bool ShowUserNameWarning
        {
            get { return showUserNameWarning; }
            set
            {
                showUserNameWarning = value;
                OnPropertyChanged("ShowUserNameWarning");
            }
        }

        public string SharePassword
        {
            get { return sharePassword; }
            set
            {
                if (sharePassword != value)
                {
                    // Any password change hides the default hint, including the clearing done from
                    // the user-name setter.
                    ShowDefaultPasswordHint = false;

                    sharePassword = value;

                    if (ValidateSaveData.ContainsNonAlphaNumeric(value) == true)
                    {
                        ShowPasswordWarning = true;
                    }
                    else
                    {
                        ShowPasswordWarning = false;
                    }

                    OnPropertyChanged("SharePassword");
                }
            }
        }

        public bool ShowDefaultPasswordHint
        {
            get
            {
                return showDefaultPasswordHint;
            }
            set
            {
                showDefaultPasswordHint = value;
                this.OnPropertyChanged("ShowDefaultPasswordHint");
            }
        }

        public bool ShowPasswordWarning
        {
            get { return showPasswordWarning; }
            set
            {
                showPasswordWarning = value;
                OnPropertyChanged("ShowPasswordWarning");
            }
        }

        public string MountTimeout
        {
            get { return mountTimeout; }
            set
            {
                // A value that fails the check leaves mountTimeout unchanged, for example at "5",
                // and shows the warning. A valid value clears the warning even when it equals the
                // current one.
                if (ValidateSaveData.ValidateMountTimeout(value) == true)
                {
                    if (mountTimeout != value)
                    {
                        mountTimeout = value;
                        OnPropertyChanged("MountTimeout");
                    }
                    ShowMountTimeoutWarning = false;
                }
                else
                {
                    ShowMountTimeoutWarning = true;
                }

            }
        }

        public bool ShowMountTimeoutWarning
        {
            get { return showMountTimeoutWarning; }
            set
            {
                showMountTimeoutWarning = value;
                OnPropertyChanged("ShowMountTimeoutWarning");
            }
        }

    }
}
