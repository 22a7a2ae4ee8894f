using TalviVel.Shared.Constants;

namespace TalviVel.Shared.AgentAPI.SOAP
{
    /// <summary>
    /// System facts of the agent's machine.
    /// </summary>
    public class SystemInformation
    {
        public string systemName;
        public OperatingSystemType osType;
        public OperatingSystemSuperType osSuperType;
        public AgentType agentType;
        /// <summary>URL of the appliance's management console; null or empty when there is none.</summary>
        public string applianceManagementConsoleUrl;
    }

    /// <summary>
    /// Agent-wide configuration.
    /// </summary>
    public class AgentConfig
    {
        public RetentionSettings[] retentions;
    }

    /// <summary>
    /// A retention type of the agent.
    /// </summary>
    public class RetentionSettings
    {
        public string name;
        public int daysOnline;
        public int copiesOnline;
    }

    /// <summary>
    /// Name, id and type of a job.
    /// </summary>
    public class JobSummary
    {
        public string name;
        public string id;
        public string type;
    }

    /// <summary>
    /// An object the agent can back up (e.g. a SQL instance or database).
    /// </summary>
    public class BrowseObject
    {
        public string id;
        public string name;
        public string path;
        public bool isContainer;
    }

    /// <summary>
    /// A datastore of a vSphere host.
    /// </summary>
    public class Datastore
    {
        public string id;
        public string name;
    }
}
