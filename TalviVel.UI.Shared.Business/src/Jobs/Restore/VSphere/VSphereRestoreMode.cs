namespace TalviVel.UI.Shared.Business.Jobs.Restore.VSphere
{
    /// <summary>
    /// What a vSphere restore restores: whole machines, their disk files, or files and folders
    /// inside them.
    /// </summary>
    public enum VSphereRestoreMode
    {
        VirtualMachines,
        VirtualDiskFiles,
        FileFolders
    }
}
