namespace TalviVel.UI.Shared.Business.Jobs.Restore
{
    /// <summary>
    /// What a restore selection item stands for.
    /// </summary>
    public enum SelectionItemType
    {
        File,
        Database
    }
}
