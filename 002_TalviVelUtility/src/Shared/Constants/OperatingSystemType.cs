namespace TalviVel.Shared.Constants
{
    /// <summary>
    /// Operating system of an agent.
    /// </summary>
    public enum OperatingSystemType
    {
        AS400,
        AIX,
        HPUX,
        HPUXPA_RISC,
        HPUXIPF,
        LINUX,
        LINUX_IPS,
        LINUX_IA64,
        OPENSERVER,
        UNIXWARE,
        NETWARE,
        SOLARIS,
        SOLARISX86
    }
}
