using System;

namespace TalviVel.UI.Shared.Business.Jobs.Restore
{
    /// <summary>
    /// Options of a restore from a VMware job.
    /// </summary>
    [Serializable]
    public class VMwareRestoreOptions : AbstractRestoreOptions
    {
    }
}
