using System;

namespace TalviVel.UI.Shared.Business.Jobs
{
    /// <summary>
    /// Identifies a job on its agent.
    /// </summary>
    [Serializable]
    public class JobReference : BusinessObject
    {
        private readonly string jobId;

        internal JobReference(string jobId)
        {
            this.jobId = jobId;
        }

        public string JobId
        {
            get { return this.jobId; }
        }
    }
}
