namespace TalviVel.WinCC.Workflows.Code
{
    /// <summary>
    /// Restore modes, named "&lt;plugin&gt;__&lt;mode&gt;" after TalviVel.Utility's Constants.Plugins. The first mode
    /// of a plugin is its default.
    /// </summary>
    public enum WizardMode
    {
        UNKNOWN__,
        VSPHERE__VM,
        VSPHERE__VMDK,
        VSPHERE__FILE,
        VMWARE__VM,
        SHAREPOINT__RESTORE,
        EXCHANGE_VSS__RESTORE,
        EXCHANGE_VSS__MOUNT
    }

    /// <summary>
    /// Kind of wizard: a restore, or a mount that shares the safeset's data.
    /// </summary>
    public enum WizardType
    {
        Restore,
        Mount
    }
}
