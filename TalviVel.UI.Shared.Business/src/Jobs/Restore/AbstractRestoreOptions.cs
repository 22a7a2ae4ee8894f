using System;
using TalviVel.UI.Shared.Business.Jobs.Log;

namespace TalviVel.UI.Shared.Business.Jobs.Restore
{
    /// <summary>
    /// Options of a restore from a job's safesets.
    /// </summary>
    [Serializable]
    public abstract class AbstractRestoreOptions : BusinessObject
    {
        /// <summary>
        /// The job restored from.
        /// </summary>
        public JobReference JobReference { get; set; }

        /// <summary>
        /// Password of encrypted safesets.
        /// </summary>
        public string Password { get; set; }

        public LogDetailLevel LogDetailLevel { get; set; }

        /// <summary>
        /// False limits the restore to the job's bandwidth setting.
        /// </summary>
        public bool UseAllAvailableBandwidth { get; set; }
    }
}
