namespace TalviVel.Shared.Constants
{
    /// <summary>
    /// Operating system family of an agent.
    /// </summary>
    public enum OperatingSystemSuperType
    {
        Unknown,
        Windows,
        Linux,
        Unix,
        NetWare,
        ISeries
    }
}
