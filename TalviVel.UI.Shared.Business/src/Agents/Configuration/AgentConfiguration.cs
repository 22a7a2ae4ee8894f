/*
 * Wraps the agent's configuration as a read-only list of retentions, copied once when the object
 * is built.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using TalviVel.Shared.AgentAPI.SOAP;

namespace TalviVel.UI.Shared.Business.Agents.Configuration
{
    /// <summary>
    /// Agent-wide settings that jobs inherit.
    /// </summary>
    [Serializable]
    public class AgentConfiguration : BusinessObject
    {
        private readonly ReadOnlyCollection<Retention> retentions;

        internal AgentConfiguration(AgentConfig agentConfig)
        {
            if (agentConfig == null)
            {
                throw new ArgumentNullException("agentConfig");
            }
            // A missing retention array becomes an empty list, so Retentions is never null; later
            // changes to the agent's settings do not reach this copy.
            this.retentions = (agentConfig.retentions ?? new RetentionSettings[0]).Select(r => new Retention(r)).ToList().AsReadOnly();
        }

        public ReadOnlyCollection<Retention> Retentions
        {
            get { return retentions; }
        }
    }
}
