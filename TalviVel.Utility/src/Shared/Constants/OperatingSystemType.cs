/*
 * Lists the operating systems an agent can run, with the non-Windows platforms first and then
 * Windows releases from Windows2000 to Windows2019.
 */
namespace TalviVel.Shared.Constants
{
    /// <summary>
    /// Operating system of an agent.
    /// </summary>
    public enum OperatingSystemType
    {
        /// <summary>
        /// Values are positional, so AS400 is 0, the value of an unset field.
        /// </summary>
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
        SOLARISX86,
        Windows2000,
        WindowsXP,
        Windows2003,
        WindowsVista,
        Windows2008,
        Windows7,
        Windows2008R2,
        Windows8,
        Windows2012,
        Windows10,
        Windows2016,
        Windows2019
    }
}
