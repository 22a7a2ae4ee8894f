/*
 * Exchange VSS job that adds only restore defaults to its base class. One constructor wraps a
 * configuration loaded from the agent; the other builds a job without one, bound to a vault
 * reference.
 */
namespace TalviVel.UI.Shared.Business.Jobs
{
    using System;

    using TalviVel.Shared.AgentAPI.SOAP;
    using TalviVel.UI.Shared.Business.Agents;
    using TalviVel.UI.Shared.Business.Agents.Configuration;
    using TalviVel.UI.Shared.Business.Jobs.Restore;
    using TalviVel.UI.Shared.Business.Vaults;

    /// <summary>
    /// Exchange VSS job, as the agent creates and loads it.
    /// </summary>
    [Serializable]
    public class ExchangeVSSJob : AbstractExchangeVSSJob
    {
        internal ExchangeVSSJob(JobConfig jobConfig, AgentConfiguration agentConfiguration, IAgentInternal agent)
            : base(jobConfig, agentConfiguration, agent)
        {
        }

        internal ExchangeVSSJob(AgentConfiguration agentConfiguration, IAgentInternal agent, VaultReference vaultReference)
            : base(agentConfiguration, agent, vaultReference)
        {
        }

        public override AbstractRestoreOptions GetDefaultRestoreOptions()
        {
            // A fresh options object on each call, so edits one caller makes never show up in the
            // next call's defaults.
            return base.GetDefaultRestoreOptions(new ExchangeVSSRestoreOptions());
        }
    }
}
