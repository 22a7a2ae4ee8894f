/*
 * Holds the system facts an agent reports about its machine, set once at construction and
 * read-only after. The internal constructor maps the agent's SOAP SystemInformation field by field
 * onto the public constructor, and turns a null or empty console URL string into a null Uri.
 */
using System;
using TalviVel.Shared.AgentAPI.SOAP;
using TalviVel.Shared.Constants;

namespace TalviVel.UI.Shared.Business.Agents
{
    /// <summary>
    /// System facts of an agent's machine.
    /// </summary>
    [Serializable]
    public class SystemInfo : BusinessObject
    {
        public SystemInfo(string systemName, OperatingSystemType osType, OperatingSystemSuperType osSuperType,
            AgentType agentType, Uri applianceManagementConsoleURL)
        {
            SystemName = systemName;
            OSType = osType;
            OsSuperType = osSuperType;
            AgentType = agentType;
            ApplianceManagementConsoleURL = applianceManagementConsoleURL;
        }

        /// <summary>
        /// A non-empty string that is not a valid absolute URI makes the Uri constructor throw, so
        /// no object is built.
        /// </summary>
        internal SystemInfo(SystemInformation info)
            : this(info.systemName, info.osType, info.osSuperType, info.agentType,
                string.IsNullOrEmpty(info.applianceManagementConsoleUrl) ? null : new Uri(info.applianceManagementConsoleUrl))
        {
        }

        public string SystemName { get; }

        public OperatingSystemType OSType { get; }

        public OperatingSystemSuperType OsSuperType { get; }

        public AgentType AgentType { get; }

        /// <summary>
        /// The appliance's management console; null when there is none.
        /// </summary>
        public Uri ApplianceManagementConsoleURL { get; }
    }
}
