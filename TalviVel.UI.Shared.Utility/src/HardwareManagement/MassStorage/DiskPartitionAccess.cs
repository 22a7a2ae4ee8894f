namespace TalviVel.UI.Shared.Utility.HardwareManagement.MassStorage
{
    /// <summary>The access of a disk partition.</summary>
    public enum DiskPartitionAccess
    {
        /// <summary>
        /// Zero is Unknown, which is also the value an unset Access field holds.
        /// </summary>
        Unknown = 0,
        Readable = 1,
        Writable = 2,
        ReadWriteSupported = 3,
        WriteOnce = 4,
    }
}
