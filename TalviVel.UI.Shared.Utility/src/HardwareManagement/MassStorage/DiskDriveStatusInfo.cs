namespace TalviVel.UI.Shared.Utility.HardwareManagement.MassStorage
{
    /// <summary>The status info of a disk drive.</summary>
    public enum DiskDriveStatusInfo
    {
        /// <summary>
        /// Zero is undefined, so parsing it falls back to the caller's default.
        /// </summary>
        Other = 1,
        Unknown = 2,
        Enabled = 3,
        Disabled = 4,
        NotApplicable = 5,
    }
}
