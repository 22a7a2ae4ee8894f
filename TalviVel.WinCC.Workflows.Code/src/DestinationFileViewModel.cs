/*
 * Extends the options step with a destination path and a BrowseDialogModel for picking it, built
 * from the wizard's agent. The constructor refuses a wizard model without an agent, and setting
 * DestinationPath raises a change notification.
 */
using System;

namespace TalviVel.WinCC.Workflows.Code
{
    public class DestinationFileViewModel : OptionsViewModel
    {
        private BrowseDialogModel browseDialogModel;
        private string destinationPath;

        public DestinationFileViewModel()
        {
        }

        public DestinationFileViewModel(WinCCWizardModel wizardModel)
            : base(wizardModel)
        {
            if (ParentModel.Agent == null)
            {
                throw new ArgumentNullException("agent");
            }

            browseDialogModel = new BrowseDialogModel(ParentModel.Agent);
        }

        public BrowseDialogModel BrowseDialogModel
        {
            get { return browseDialogModel; }
        }

        public string DestinationPath
        {
            get { return destinationPath; }
            set
            {
                destinationPath = value;
                OnPropertyChanged("DestinationPath");
            }
        }
    }
}
