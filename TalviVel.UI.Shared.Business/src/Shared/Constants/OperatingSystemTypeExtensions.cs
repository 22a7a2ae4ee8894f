namespace TalviVel.Shared.Constants
{
    public static class OperatingSystemTypeExtensions
    {
        /// <summary>
        /// True for the Windows versions released before Vista / Windows Server 2008.
        /// </summary>
        public static bool IsPreVistaWindows(this OperatingSystemType osType)
        {
            return osType == OperatingSystemType.Windows2000
                || osType == OperatingSystemType.WindowsXP
                || osType == OperatingSystemType.Windows2003;
        }
    }
}
