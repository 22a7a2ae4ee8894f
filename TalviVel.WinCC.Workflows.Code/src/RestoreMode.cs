namespace TalviVel.WinCC.Workflows.Code
{
    /// <summary>
    /// What a virtual machine restore restores: whole machines, disk files, or files and folders.
    /// </summary>
    public enum RestoreMode
    {
        VM,
        VMDK,
        FILE
    }
}
