namespace TalviVel.UI.Shared.Utility.HardwareManagement.MassStorage
{
    /// <summary>The type of a disk partition.</summary>
    public enum DiskPartitionType
    {
        /// <summary>
        /// WMI gives the type as text; only descriptions that are valid names can match a member.
        /// </summary>
        Unknown = 0,
        Unused = 1,
        UNIX = 2,
        NTFS = 3,
    }
}
