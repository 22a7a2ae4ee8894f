/*
 * A serializable Vault variant whose constructors all defer to Vault, and which sets its retry
 * period to 90 minutes whenever defaults are applied.
 */
using System;
using TalviVel.Shared.AgentAPI.SOAP;
using TalviVel.UI.Shared.Business.Agents;

namespace TalviVel.UI.Shared.Business.Vaults
{
    [Serializable]
    public class DistributedAgentVault : Vault
    {
        public static readonly int RETRY_PERIOD_DEFAULT_IN_MINUTES = 90;

        internal DistributedAgentVault(VaultSettings vaultSettings, IAgentInternal agent)
            : base(vaultSettings, agent)
        {
        }

        internal DistributedAgentVault(IAgentInternal agent, bool isNew) : base(agent, isNew)
        {
        }

        internal DistributedAgentVault(Vault other) : base(other)
        {
        }

        protected override void SetDefaultValues(bool isNew)
        {
            base.SetDefaultValues(isNew);
            // This is set after the base call, so it wins over any retry period the base assigns,
            // whether or not the vault is new.
            RetryPeriodInMinutes = RETRY_PERIOD_DEFAULT_IN_MINUTES;
        }
    }
}
