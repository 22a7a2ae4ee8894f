namespace TalviVel.UI.Shared.Utility.HardwareManagement.MassStorage
{
    /// <summary>The interface type of a disk drive.</summary>
    public enum DiskDriveInterfaceType
    {
        /// <summary>
        /// ThirteenNinetyFour stands for 1394 because enum members cannot start with a digit.
        /// </summary>
        Unknown = 0,
        SCSI = 1,
        HDC = 2,
        IDE = 3,
        USB = 4,
        ThirteenNinetyFour = 5,
    }
}
