/*
 * Specializes the shared job base for SharePoint backups, adding only SharePoint-typed default
 * restore options to what the base provides.
 */
using TalviVel.Shared.AgentAPI.SOAP;
using TalviVel.UI.Shared.Business.Agents.Configuration;
using TalviVel.UI.Shared.Business.Jobs.Restore;
using TalviVel.UI.Shared.Business.Vaults;
using TalviVel.UI.Shared.Business.Agents;

namespace TalviVel.UI.Shared.Business.Jobs
{
    /// <summary>
    /// This job type represents a SharePoint backup job.
    /// </summary>
    public class SharepointJob : AbstractJob
    {
        /// <summary>
        /// Builds the job from an existing job configuration and passes every argument unchanged to
        /// the base constructor.
        /// </summary>
        internal SharepointJob(JobConfig jobConfig, AgentConfiguration agentConfiguration, IAgentInternal agent)
            : base(jobConfig, agentConfiguration, agent)
        {
        }

        /// <summary>
        /// Takes a vault reference instead of a job configuration and passes every argument
        /// unchanged to the base constructor.
        /// </summary>
        internal SharepointJob(AgentConfiguration agentConfiguration, IAgentInternal agent, VaultReference vaultReference)
            : base(agentConfiguration, agent, vaultReference)
        {
        }

        public override AbstractRestoreOptions GetDefaultRestoreOptions()
        {
            // Hands the base overload a new SharepointRestoreOptions instance to work from.
            return base.GetDefaultRestoreOptions(new SharepointRestoreOptions());
        }
    }
}
