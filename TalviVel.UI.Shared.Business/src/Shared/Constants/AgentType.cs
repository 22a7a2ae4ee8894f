namespace TalviVel.Shared.Constants
{
    /// <summary>
    /// Kind of agent installation.
    /// </summary>
    public enum AgentType
    {
        Server,
        VirtualServer,
        Desktop,
        Cluster,
        HyperV,
        VSphere
    }
}
