namespace TalviVel.UI.Shared.Business.Jobs 
{
    using System;

    using TalviVel.Shared.AgentAPI.SOAP;
    using TalviVel.UI.Shared.Business.Agents;
    using TalviVel.UI.Shared.Business.Agents.Configuration;
    using TalviVel.UI.Shared.Business.Vaults;    

    /// <summary>
    /// Job for processing messages for the Exchange VSS agent
    /// </summary>
    [Serializable]
    public abstract class AbstractExchangeVSSJob : AbstractJob
    {
        #region Constructor

        /// <summary>
        /// Constructor used while loading agents from agent's list.
        /// </summary>
        /// <param name="jobConfig">JobConfig for this Job</param>
        /// <param name="agentConfiguration">AgentConfiguration for the owning Agent</param>
        /// <param name="agent">The Agent that is the parent of this Job</param>
        internal AbstractExchangeVSSJob(JobConfig jobConfig, AgentConfiguration agentConfiguration, IAgentInternal agent)
            : base(jobConfig, agentConfiguration, agent)
        {
        }

        /// <summary>
        /// Constructor used while adding new agents from admin.
        /// </summary>
        /// <param name="agentConfiguration">Configuration for the owning Agent</param>
        /// <param name="agent">The Agent that is the parent of this Job</param>
        /// <param name="vaultReference">vault reference</param>
        internal AbstractExchangeVSSJob(AgentConfiguration agentConfiguration, IAgentInternal agent, VaultReference vaultReference)
            : base(agentConfiguration, agent, vaultReference)
        {
        }

        /// <summary>
        /// Constructor used while adding new agents from admin.
        /// </summary>
        /// <param name="agent">The Agent that is the parent of this Job</param>
        internal AbstractExchangeVSSJob(IAgentInternal agent)
            : base(agent)
        {
        }

        #endregion Constructor

        /// <summary>
        /// Returns true if job is of type that supports mounting data.
        /// </summary>
        public override bool SupportMount
        {
            get
            {
                bool supports = false;
                try
                {
                    // Both conditions must hold. The agent's CBFS status is checked first, so the
                    // vault is only queried when the agent can mount at all.
                    supports = this.agent.GetMountCapabilityStatus(MountType.CBFS).Equals(MountCapabilityStatus.Available);
                    if (supports)
                    {
                        // The vault is looked up by its computer id as a string. Mounting also
                        // needs random-access restore from the vault.
                        supports = this.agent.GetVaultFeatures(VaultReference.VaultComputerId.ToString()).SupportRandomRestore;
                    }
                }
                catch
                {
                    // Any failure, such as an unreachable agent or a missing vault reference,
                    // reports no mount support, so this getter never throws.
                    supports = false;
                }
                return supports;
            }
        }
        /// <summary>
        /// Gets the mount capability status of the job.
        /// </summary>
        public override MountCapabilityStatus MountCapabilityStatus
        {
            get
            {
                try
                {
                    // This is the same CBFS mount type that SupportMount checks.
                    return this.agent.GetMountCapabilityStatus(MountType.CBFS);
                }
                catch
                {
                    // A failed query reports Undefined rather than a status the agent never
                    // returned.
                    return MountCapabilityStatus.Undefined;
                }
            }
        }
    }
}
