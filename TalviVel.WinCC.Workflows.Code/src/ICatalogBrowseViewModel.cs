namespace TalviVel.WinCC.Workflows.Code
{
    /// <summary>
    /// Marks the page models that browse a catalog and collect items for restore.
    /// </summary>
    public interface ICatalogBrowseViewModel
    {
    }
}
