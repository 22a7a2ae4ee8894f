namespace TalviVel.Shared.AgentAPI.SOAP
{
    /// <summary>
    /// The ways the agent can mount backup data.
    /// </summary>
    public enum MountType
    {
        CBFS
    }

    /// <summary>
    /// Whether the agent can mount data of a given <see cref="MountType"/>.
    /// </summary>
    public enum MountCapabilityStatus
    {
        Undefined,
        Available
    }
}
