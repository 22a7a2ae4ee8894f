using System;
using TalviVel.Shared.AgentAPI.SOAP;

namespace TalviVel.UI.Shared.Business.Jobs
{
    /// <summary>
    /// Options of a backup run of a job, defaulting to the job's own processing settings.
    /// </summary>
    [Serializable]
    public class BackupOptions : BusinessObject
    {
        internal BackupOptions(JobProcessing processing)
        {
            QuickFileScan = processing.quickFileScan;
        }

        public bool QuickFileScan { get; set; }
    }
}
