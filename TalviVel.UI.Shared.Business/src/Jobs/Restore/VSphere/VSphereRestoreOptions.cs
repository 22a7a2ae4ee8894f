using System;

namespace TalviVel.UI.Shared.Business.Jobs.Restore.VSphere
{
    /// <summary>
    /// Options of a restore from a vSphere job.
    /// </summary>
    [Serializable]
    public class VSphereRestoreOptions : AbstractRestoreOptions
    {
        public VSphereRestoreMode RestoreMode { get; set; }

        public bool PowerOnVMAfterRestore { get; set; }
    }
}
