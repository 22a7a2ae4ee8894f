using System.Windows;

namespace TalviVel.WinCC.Workflows.Code
{
    /// <summary>
    /// The wizard window that hosts the pages; the pages read the shared wizard model from it.
    /// </summary>
    public class WinCCWizard : Window
    {
        public WinCCWizard(WinCCWizardModel model)
        {
            Model = model;
        }

        public WinCCWizardModel Model { get; private set; }
    }
}
