namespace TalviVel.UI.Shared.WizardFramework
{
    /// <summary>
    /// A page with context-sensitive help.
    /// </summary>
    public interface IHelp
    {
        int HelpTopicID { get; }
    }
}
