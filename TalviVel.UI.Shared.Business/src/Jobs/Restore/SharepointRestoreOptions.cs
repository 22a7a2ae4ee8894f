using System;

namespace TalviVel.UI.Shared.Business.Jobs.Restore
{
    /// <summary>
    /// Options of a restore from a SharePoint job.
    /// </summary>
    [Serializable]
    public class SharepointRestoreOptions : AbstractRestoreOptions
    {
    }
}
