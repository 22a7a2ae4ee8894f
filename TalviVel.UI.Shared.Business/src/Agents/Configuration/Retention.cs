/*
 * Holds one retention type as an immutable value and converts it to and from the agent's
 * RetentionSettings.
 */
using System;
using TalviVel.Shared.AgentAPI.SOAP;

namespace TalviVel.UI.Shared.Business.Agents.Configuration
{
    /// <summary>
    /// A retention type: how long and how many copies of a backup are kept online.
    /// </summary>
    [Serializable]
    public class Retention : BusinessObject
    {
        public Retention(string name, int daysOnline, int copiesOnline)
        {
            Name = name;
            DaysOnline = daysOnline;
            CopiesOnline = copiesOnline;
        }

        /// <summary>
        /// The three fields are read straight from the settings, so a null settings object throws
        /// NullReferenceException.
        /// </summary>
        internal Retention(RetentionSettings settings)
            : this(settings.name, settings.daysOnline, settings.copiesOnline)
        {
        }

        public string Name { get; }

        public int DaysOnline { get; }

        public int CopiesOnline { get; }

        internal RetentionSettings ToSoapObject()
        {
            // A new settings object is built on each call, so changing it does not affect this
            // retention.
            return new RetentionSettings { name = Name, daysOnline = DaysOnline, copiesOnline = CopiesOnline };
        }
    }
}
