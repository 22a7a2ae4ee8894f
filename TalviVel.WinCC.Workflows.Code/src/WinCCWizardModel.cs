using TalviVel.UI.Shared.Business.Agents;
using TalviVel.UI.Shared.Business.Jobs;
using TalviVel.Utility;

namespace TalviVel.WinCC.Workflows.Code
{
    /// <summary>
    /// State shared by all pages of one restore or mount wizard.
    /// </summary>
    public class WinCCWizardModel
    {
        public WinCCWizardModel()
        {
            SummaryList = new WizardItemCollection<SummaryItem>();
            ViewModels = new WizardItemCollection<ViewModelBase>();
            SequenceFactory = new WizardSequenceFactory();
        }

        /// <summary>
        /// The agent the wizard restores to.
        /// </summary>
        public IAgent Agent { get; set; }

        /// <summary>
        /// The job being restored.
        /// </summary>
        public IJob Job { get; set; }

        /// <summary>
        /// The wizard's credentials; pages use them as default logins.
        /// </summary>
        public string User { get; set; }
        public string Password { get; set; }
        public string Domain { get; set; }

        public WizardType WizType { get; set; }

        /// <summary>
        /// The plugin of the job; its name selects the wizard modes.
        /// </summary>
        public Constants.Plugins Plugin { get; set; }

        /// <summary>
        /// Summary rows in the order the pages first wrote them.
        /// </summary>
        public WizardItemCollection<SummaryItem> SummaryList { get; private set; }

        /// <summary>
        /// Page models by type name, in the order they were created.
        /// </summary>
        public WizardItemCollection<ViewModelBase> ViewModels { get; private set; }

        public WizardSequenceFactory SequenceFactory { get; set; }
    }
}
