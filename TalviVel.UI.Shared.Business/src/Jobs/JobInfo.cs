/*
 * Read-only summary of a job, built from the agent's job list entry; its three fields are set once
 * in the constructor and only read afterwards.
 */
using System;
using TalviVel.Shared.AgentAPI.SOAP;

namespace TalviVel.UI.Shared.Business.Jobs
{
    /// <summary>
    /// Name, reference and type of a job as the agent lists it.
    /// </summary>
    [Serializable]
    public class JobInfo : BusinessObject
    {
        private readonly string name;
        private readonly JobReference jobReference;
        private readonly JobType jobType;

        internal JobInfo(JobSummary summary)
        {
            // A null summary throws before any field is set.
            if (summary == null)
            {
                throw new ArgumentNullException("summary");
            }
            this.name = summary.name;
            this.jobReference = new JobReference(summary.id);
            // A missing type becomes empty text, so JobType never receives null.
            this.jobType = new JobType(summary.type ?? string.Empty);
        }

        public string Name
        {
            get { return this.name; }
        }

        public JobReference JobReference
        {
            get { return this.jobReference; }
        }

        public JobType JobType
        {
            get { return this.jobType; }
        }
    }
}
