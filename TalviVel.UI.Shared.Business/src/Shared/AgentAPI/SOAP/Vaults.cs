namespace TalviVel.Shared.AgentAPI.SOAP
{
    /// <summary>
    /// A vault registration of the agent.
    /// </summary>
    public class VaultSettings
    {
        /// <summary>Registration id (a Guid).</summary>
        public string id;
        /// <summary>Retry period in seconds.</summary>
        public int retryPeriod;
        /// <summary>Retry delay in seconds.</summary>
        public int retryDelay;
    }

    /// <summary>
    /// A computer registered on a vault.
    /// </summary>
    public class VaultComputer
    {
        public string computerId;
        public string hostName;
        public string ipAddress;
        public string domain;
        public uint customerLocationId;
        public bool BypassSatellite;
    }

    /// <summary>
    /// One named feature value of a vault.
    /// </summary>
    public class VaultFeature
    {
        public string name;
        public string value;
    }
}
