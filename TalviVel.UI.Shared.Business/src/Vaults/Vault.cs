/*
 * Vault wraps a VaultSettings object and the agent it belongs to, and derives a VaultReference
 * from the settings' id. The retry period is kept in seconds in the settings but read and written
 * here in minutes. The retry delay stays in seconds. Both setters check the limits below before
 * writing. There are three constructors: one adopts existing settings, one creates a fresh
 * registration with a new Guid, and one copies another vault's values. LoadComputers asks the
 * agent and wraps failures.
 */
using System;
using System.Collections.ObjectModel;
using System.Net;
using TalviVel.Shared;
using TalviVel.Shared.AgentAPI.SOAP;
using TalviVel.UI.Shared.Business.Agents;
using TalviVel.UI.Shared.Business.Common;
using Defaults = TalviVel.Utility.Constants;

namespace TalviVel.UI.Shared.Business.Vaults
{
    /// <summary>
    /// A vault registration of an agent.
    /// </summary>
    [Serializable]
    public class Vault : BusinessObject
    {
        /// <summary>
        /// The period limits are in minutes: 1 to 1440, stored as 60 to 86400 seconds.
        /// </summary>
        public const int RETRY_PERIOD_MINIMUM_IN_MINUTES = 1;
        public const int RETRY_PERIOD_MAXIMUM_IN_MINUTES = 1440;
        /// <summary>
        /// The delay limits are in seconds and are stored unchanged.
        /// </summary>
        public const int RETRY_DELAY_MINIMUM_IN_SECONDS = 1;
        public const int RETRY_DELAY_MAXIMUM_IN_SECONDS = 3600;

        /// <summary>
        /// The object is held by reference, so the setters change the caller's VaultSettings in
        /// place.
        /// </summary>
        private readonly VaultSettings soapObject;
        private readonly IAgentInternal agent;
        private readonly VaultReference vaultReference;

        internal Vault(VaultSettings vaultSettings, IAgentInternal agent)
        {
            // This check comes before the id is read for the reference.
            if (vaultSettings == null)
            {
                throw new ArgumentNullException("vaultSettings");
            }
            this.soapObject = vaultSettings;
            this.agent = agent;
            // The id must be Guid text. Otherwise the Guid constructor throws, and no vault is
            // built.
            this.vaultReference = new VaultReference(new Guid(vaultSettings.id));
        }

        /// <summary>
        /// A registration not yet saved on the agent, with a new id.
        /// </summary>
        internal Vault(IAgentInternal agent, bool isNew)
            : this(new VaultSettings { id = Guid.NewGuid().ToString() }, agent)
        {
            // This runs after the settings are stored, so the setters can write into them. A
            // derived override runs before the derived constructor body.
            SetDefaultValues(isNew);
        }

        /// <summary>
        /// The copy gets its own VaultSettings, so changing it leaves the other vault untouched. It
        /// shares the agent, and the same id gives an equal VaultReference.
        /// </summary>
        internal Vault(Vault other)
            : this(new VaultSettings
                {
                    id = other.soapObject.id,
                    retryPeriod = other.soapObject.retryPeriod,
                    retryDelay = other.soapObject.retryDelay
                }, other.agent)
        {
        }

        /// <summary>
        /// A new registration gets the default retry period and delay.
        /// </summary>
        protected virtual void SetDefaultValues(bool isNew)
        {
            if (isNew)
            {
                // The default is turned into minutes by integer division, which drops any
                // remainder. The setter still throws if the result falls outside 1 to 1440.
                RetryPeriodInMinutes = Defaults.DEF_VAULT_RETRYPERIOD / 60;
                RetryDelayInSeconds = Defaults.DEF_VAULT_RETRYDELAY;
            }
        }

        public VaultReference VaultReference
        {
            get { return vaultReference; }
        }

        /// <summary>
        /// How long the agent retries reaching the vault; throws InvalidRetryPeriod outside
        /// the limits.
        /// </summary>
        public int RetryPeriodInMinutes
        {
            // For example, 150 seconds from the agent reads as 2 minutes.
            get { return soapObject.retryPeriod / 60; }
            set
            {
                // For example, 0 and 1441 throw, while 1440 is accepted and stored as 86400.
                if (value < RETRY_PERIOD_MINIMUM_IN_MINUTES || value > RETRY_PERIOD_MAXIMUM_IN_MINUTES)
                {
                    throw new VaultBusinessException(VaultBusinessException.ReasonType.InvalidRetryPeriod);
                }
                // The value is at most 1440 here, so the product cannot overflow.
                soapObject.retryPeriod = value * 60;
            }
        }

        /// <summary>
        /// The wait between two retries; throws InvalidRetryDelay outside the limits.
        /// </summary>
        public int RetryDelayInSeconds
        {
            get { return soapObject.retryDelay; }
            set
            {
                // For example, 0 and 3601 throw, while 3600 is accepted.
                if (value < RETRY_DELAY_MINIMUM_IN_SECONDS || value > RETRY_DELAY_MAXIMUM_IN_SECONDS)
                {
                    throw new VaultBusinessException(VaultBusinessException.ReasonType.InvalidRetryDelay);
                }
                soapObject.retryDelay = value;
            }
        }

        /// <summary>
        /// The computers registered on this vault.
        /// </summary>
        public ReadOnlyCollection<Computer> LoadComputers()
        {
            try
            {
                return agent.LoadVaultComputers(vaultReference);
            }
            catch (BamsException bex)
            {
                // An agent failure keeps its status code as the inner exception, and its localized
                // text becomes the message.
                throw new VaultBusinessException(VaultBusinessException.ReasonType.LoadComputersFailed, bex.ToLocalizedString(), bex);
            }
            catch (WebException)
            {
                // WebException reaches the caller unwrapped. This catch must stay before the
                // general one, or the general one would wrap it.
                throw;
            }
            catch (Exception ex)
            {
                // Any other failure is wrapped without a message.
                throw new VaultBusinessException(VaultBusinessException.ReasonType.LoadComputersFailed, ex);
            }
        }
    }
}
