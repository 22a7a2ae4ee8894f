namespace TalviVel.UI.Shared.Utility.HardwareManagement.MassStorage
{
    /// <summary>The compression method of a disk drive.</summary>
    public enum DiskDriveCompressionMethod
    {
        /// <summary>
        /// Zero maps to Unknown, so an unset field reads as Unknown.
        /// </summary>
        Unknown = 0,
        Compressed = 1,
        NotCompressed = 2,
    }
}
