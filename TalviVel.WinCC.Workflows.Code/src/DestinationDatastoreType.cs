namespace TalviVel.WinCC.Workflows.Code
{
    /// <summary>
    /// Where a restored virtual machine goes: its original datastore or another one.
    /// </summary>
    public enum DestinationDatastoreType
    {
        Original,
        Alternate
    }
}
