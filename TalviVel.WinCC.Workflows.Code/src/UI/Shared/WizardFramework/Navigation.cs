namespace TalviVel.UI.Shared.WizardFramework
{
    /// <summary>
    /// The way the wizard moves between pages.
    /// </summary>
    public enum Direction
    {
        Forward,
        Backward
    }

    /// <summary>
    /// The wizard button a page reports on.
    /// </summary>
    public enum ActionCommand
    {
        Return,
        Proceed,
        Finish,
        Exit
    }

    /// <summary>
    /// Whether the wizard may act on the given button has changed.
    /// </summary>
    public delegate void WizardPageNavigateChangedHandler(object sender, ActionCommand command);

    /// <summary>
    /// A page asks the wizard to move in the given direction.
    /// </summary>
    public delegate void WizardPageNavigateRequestHandler(object sender, Direction direction);
}
