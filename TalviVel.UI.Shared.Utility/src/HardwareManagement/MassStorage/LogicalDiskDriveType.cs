namespace TalviVel.UI.Shared.Utility.HardwareManagement.MassStorage
{
    /// <summary>The drive type of a logical disk.</summary>
    public enum LogicalDiskDriveType : uint
    {
        /// <summary>
        /// Zero is Unknown, which is also the value an unset DriveType field holds.
        /// The underlying type is WMI's uint32, so the numbers WMI gives parse.
        /// </summary>
        Unknown = 0,
        NoRootDirectory = 1,
        RemovableDisk = 2,
        LocalDisk = 3,
        NetworkDrive = 4,
        CompactDisc = 5,
        RAMDisk = 6,
    }
}
