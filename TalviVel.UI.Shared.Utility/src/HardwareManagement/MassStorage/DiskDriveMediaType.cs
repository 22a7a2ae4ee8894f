using System;

namespace TalviVel.UI.Shared.Utility.HardwareManagement.MassStorage
{
    /// <summary>The media type of a disk drive.</summary>
    [Flags]
    public enum DiskDriveMediaType
    {
        /// <summary>
        /// Each member is a distinct bit so values can be combined and tested with masks.
        /// </summary>
        FixedHardDrive = 1,
        ExternalHardDrive = 2,
        RemovableMedia = 4,
        Unknown = 8,
        /// <summary>
        /// All is the union 1|2|4|8 = 15 and must be updated if a new flag is added.
        /// </summary>
        All = 15,
    }
}
