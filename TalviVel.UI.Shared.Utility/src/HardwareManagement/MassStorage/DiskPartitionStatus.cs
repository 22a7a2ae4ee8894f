/*
 * Lists the states a disk partition's status can take, numbered from OK at 0 to LostComm at 11.
 */
namespace TalviVel.UI.Shared.Utility.HardwareManagement.MassStorage
{
    /// <summary>The status of a disk partition.</summary>
    public enum DiskPartitionStatus
    {
        /// <summary>
        /// Zero is OK, so an unset DiskPartitionStatus field reads as OK.
        /// </summary>
        OK = 0,
        Error = 1,
        Degraded = 2,
        Unknown = 3,
        PredFail = 4,
        Starting = 5,
        Stopping = 6,
        Service = 7,
        Stressed = 8,
        NonRecover = 9,
        NoContact = 10,
        LostComm = 11,
    }
}
