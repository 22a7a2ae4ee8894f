/*
 * Holds the choices a database restore destination step offers: the original or an alternate
 * database name, and the default or an alternate file location, plus override and no-recovery
 * switches. Each pair is stored as two radio-button flags, and setting either flag rewrites its
 * partner and announces both. Validation properties check the alternate name and path text each
 * time they are read. A BrowseDialogModel built from the wizard's agent serves the path browse
 * dialog.
 */
using System;

namespace TalviVel.WinCC.Workflows.Code
{
    public class DestinationDatabaseViewModel : ViewModelBase
    {
        /// <summary>
        /// The defaults select the original database and the default location, so both alternate
        /// flags start false.
        /// </summary>
        private bool isOriginalDatabase = true;
        private bool isAlternateDatabase;
        private bool isDefaultLocation = true;
        private bool isAlternatePath;
        private string alternateDBName;
        private string alternatePath;
        private BrowseDialogModel browseDialogModel;
        private bool showWarning;

        public DestinationDatabaseViewModel()
        {
        }

        public DestinationDatabaseViewModel(WinCCWizardModel wizardModel)
            : base(wizardModel)
        {
            // The agent is checked before the browse model is built; BrowseDialogModel would also
            // reject a null agent.
            if (ParentModel.Agent == null)
            {
                throw new ArgumentNullException("agent");
            }

            browseDialogModel = new BrowseDialogModel(ParentModel.Agent);
        }

        public string AlternateDBName
        {
            get { return alternateDBName; }
            set
            {
                alternateDBName = value;
                OnPropertyChanged("AlternateDBName");
            }
        }

        public string AlternatePath
        {
            get { return alternatePath; }
            set
            {
                alternatePath = value;
                OnPropertyChanged("AlternatePath");
            }
        }

        public bool IsOriginalDatabase
        {
            get { return this.isOriginalDatabase; }
            set
            {
                this.isOriginalDatabase = value;
                // The partner is always set to the opposite value, so these setters never leave
                // both flags true. Announcing both keeps the two radio buttons in step.
                isAlternateDatabase = !value;

                OnPropertyChanged("IsOriginalDatabase");
                OnPropertyChanged("IsAlternateDatabase");
            }
        }

        public bool IsAlternateDatabase
        {
            get { return this.isAlternateDatabase; }
            set
            {
                this.isAlternateDatabase = value;
                isOriginalDatabase = !value;

                OnPropertyChanged("IsOriginalDatabase");
                OnPropertyChanged("IsAlternateDatabase");
            }
        }

        public bool IsDefaultLocation
        {
            get { return this.isDefaultLocation; }
            set
            {
                this.isDefaultLocation = value;
                isAlternatePath = !value;

                OnPropertyChanged("IsDefaultLocation");
                OnPropertyChanged("IsAlternatePath");
            }
        }

        public bool IsAlternatePath
        {
            get { return this.isAlternatePath; }
            set
            {
                this.isAlternatePath = value;
                this.isDefaultLocation = !value;

                OnPropertyChanged("IsDefaultLocation");
                OnPropertyChanged("IsAlternatePath");
            }
        }

        public bool IsOverrideExistingDatabases { get; set; }
        public bool IsNoRecoveryOption { get; set; }
        public BrowseDialogModel BrowseDialogModel
        {
            get { return this.browseDialogModel; }
        }

        public bool IsValidAlternateDBName
        {
            get
            {
                // A null or empty name fails, as do a whitespace-only name such as "  " and a name
                // containing any of the blocked characters.
                if (String.IsNullOrEmpty(AlternateDBName))
                {
                    return false;
                }
                return !String.IsNullOrEmpty(AlternateDBName.Trim()) && !IsAlternateDBNameContainsInvalidCharacters;
            }
        }

        public bool IsAlternateDBNameContainsInvalidCharacters
        {
            get
            {
                if (String.IsNullOrEmpty(AlternateDBName))
                {
                    return false;
                }
                // Example: "Sales,2" or "db'1" is rejected, while "Sales_2" passes this check. A
                // null or empty name counts as having no invalid characters.
                return
                    AlternateDBName.Contains(",") ||
                    AlternateDBName.Contains("\"") ||
                    AlternateDBName.Contains("^") ||
                    AlternateDBName.Contains("\\") ||
                    AlternateDBName.Contains("'");
            }
        }

        public bool IsValidAlternatePath
        {
            get
            {
                if (String.IsNullOrEmpty(AlternatePath))
                {
                    return false;
                }
                // A path of only spaces is rejected; the path is not otherwise checked for form or
                // existence.
                return !String.IsNullOrEmpty(AlternatePath.Trim());
            }
        }

        public bool ShowWarning
        {
            get { return showWarning; }
            set
            {
                showWarning = value;
                OnPropertyChanged("ShowWarning");
            }
        }

    }

}
