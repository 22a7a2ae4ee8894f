namespace TalviVel.UI.Shared.Business.Processes
{
    /// <summary>
    /// The command an agent process runs; None while the agent has not yet set it.
    /// </summary>
    public enum ProcessCommandType
    {
        None,
        Backup,
        Restore,
        Share,
        Mount,
        CatalogDownload,
        Synchronize
    }
}
