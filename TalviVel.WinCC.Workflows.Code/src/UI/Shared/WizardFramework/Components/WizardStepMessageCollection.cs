using System.Collections.ObjectModel;

namespace TalviVel.UI.Shared.WizardFramework.Components
{
    /// <summary>
    /// Messages a wizard step reports while it loads.
    /// </summary>
    public class WizardStepMessageCollection : Collection<string>
    {
    }

    /// <summary>
    /// One entry of a page's navigation state.
    /// </summary>
    public class NavigationInfo
    {
    }
}
