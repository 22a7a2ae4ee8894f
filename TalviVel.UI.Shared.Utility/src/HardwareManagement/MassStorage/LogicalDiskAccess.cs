namespace TalviVel.UI.Shared.Utility.HardwareManagement.MassStorage
{
    /// <summary>The access of a logical disk.</summary>
    public enum LogicalDiskAccess : ushort
    {
        /// <summary>
        /// Zero is Unknown, which is also the value an unset Access field holds.
        /// The underlying type is WMI's uint16, so the numbers WMI gives parse.
        /// </summary>
        Unknown = 0,
        Readable = 1,
        Writable = 2,
        ReadWriteSupported = 3,
        WriteOnce = 4,
    }
}
