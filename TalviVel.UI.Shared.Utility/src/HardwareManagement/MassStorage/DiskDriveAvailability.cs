/*
 * Lists availability codes for a disk drive, numbered 1 through 17 with no zero member, so a
 * default-initialized value of this type matches none of the named members.
 */
namespace TalviVel.UI.Shared.Utility.HardwareManagement.MassStorage
{
    /// <summary>The availability of a disk drive.</summary>
    public enum DiskDriveAvailability
    {
        Other = 1,
        Unknown = 2,
        RunningOrFullPower = 3,
        Warning = 4,
        InTest = 5,
        NotApplicable = 6,
        PowerOff = 7,
        OffLine = 8,
        OffDuty = 9,
        Degraded = 10,
        NotInstalled = 11,
        InstallError = 12,
        PowerSaveUnknown = 13,
        PowerSaveLowPowerMode = 14,
        PowerSaveStandby = 15,
        PowerCycle = 16,
        PowerSaveWarning = 17,
    }
}
