using TalviVel.UI.Shared.Business.Jobs;
using TalviVel.UI.Shared.Business.Vaults;

namespace TalviVel.UI.Shared.Business.Agents
{
    public partial interface IAgent
    {
        /// <summary>
        /// The job the agent lists under that info, as an object of its type.
        /// </summary>
        IJob LoadJob(JobInfo jobInfo);

        /// <summary>
        /// A new, unsaved job of that type for the vault.
        /// </summary>
        IJob CreateJob(JobType jobType, VaultReference vaultReference);
    }
}
