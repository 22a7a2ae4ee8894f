using TalviVel.UI.Shared.Business.Jobs;
using TalviVel.UI.Shared.Business.Vaults;

namespace TalviVel.UI.Shared.Business.Agents.Decorators
{
    public partial class AgentUploadsMissingRetentions
    {
        public IJob LoadJob(JobInfo jobInfo) { return agent.LoadJob(jobInfo); }

        /// <summary>
        /// Adds the missing default retentions first, so the new job can use them.
        /// </summary>
        public IJob CreateJob(JobType jobType, VaultReference vaultReference)
        {
            UploadMissingRetentions();
            return agent.CreateJob(jobType, vaultReference);
        }
    }
}
