using System;

namespace TalviVel.UI.Shared.Business.Jobs.Restore
{
    /// <summary>
    /// Options of a restore from a network-share job.
    /// </summary>
    [Serializable]
    public class UNCRestoreOptions : AbstractRestoreOptions
    {
    }
}
