/*
 * Defines what a wizard page exposes to the framework: events raised when button availability
 * changes or the page asks to move, and callbacks for navigating, activating, finishing and
 * exiting. It also defines a preload step that returns a state with messages, and a visibility and
 * an enablement flag for each button.
 */
using System.Collections.Generic;
using System.ComponentModel;
using TalviVel.UI.Shared.WizardFramework.Components;
using TalviVel.UI.Shared.WizardFramework.UI.Pages;

namespace TalviVel.UI.Shared.WizardFramework
{
    /// <summary>
    /// A page the wizard navigates through: its button states and the navigation steps it takes part in.
    /// </summary>
    public interface IWizardPage
    {
        event WizardPageNavigateChangedHandler CanNavigateChanged;
        event WizardPageNavigateRequestHandler Navigate;

        /// <summary>
        /// Navigating, Finishing and Exiting take CancelEventArgs, through which a page can set
        /// Cancel.
        /// </summary>
        void Navigating(Direction direction, CancelEventArgs e);
        void Activating(Direction direction);
        void Finishing(CancelEventArgs e);
        void Exiting(CancelEventArgs e);
        /// <summary>
        /// The messages are an out parameter, so an implementation must assign it before returning,
        /// even when there is nothing to report.
        /// </summary>
        WizardPageState PreLoad(out WizardStepMessageCollection messages);
        List<NavigationInfo> GetNavigationState();
        void Print();

        /// <summary>
        /// Each button has a Can flag (enabled) and a Show flag (visible); CanNavigateChanged is
        /// the event tied to them.
        /// </summary>
        bool CanExit { get; }
        bool ShowExit { get; }
        bool CanFinish { get; }
        bool ShowFinish { get; }
        bool CanProceed { get; }
        bool ShowProceed { get; }
        bool CanReturn { get; }
        bool ShowReturn { get; }
        bool CanPrint { get; }
        bool ShowPrint { get; }
        bool ShowStoryboard { get; }
        bool Hidden { get; }
        string DisplayName { get; }
        string DisplayDescription { get; }
        bool IsChanged { get; }
    }
}
