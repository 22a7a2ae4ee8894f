namespace TalviVel.UI.Shared.WizardFramework.UI.Pages
{
    /// <summary>
    /// Result of a page's PreLoad.
    /// </summary>
    public enum WizardPageState
    {
        OnLoadComplete
    }
}
