namespace TalviVel.Shared.AgentAPI.SOAP
{
    /// <summary>
    /// One item of a safeset's catalog: a folder or file, or for vSphere jobs a virtual machine or
    /// one of its disks.
    /// </summary>
    public class CatalogEntry
    {
        /// <summary>
        /// Full path in the catalog, the parent's path and the name joined by "/".
        /// </summary>
        public string path;
        public string name;
        public CatalogEntryKind kind;
    }

    public enum CatalogEntryKind
    {
        File,
        Folder,
        VirtualMachine,
        VirtualDisk
    }
}
