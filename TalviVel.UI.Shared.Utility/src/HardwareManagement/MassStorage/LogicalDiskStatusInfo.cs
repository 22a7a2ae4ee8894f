namespace TalviVel.UI.Shared.Utility.HardwareManagement.MassStorage
{
    /// <summary>The status info of a logical disk.</summary>
    public enum LogicalDiskStatusInfo : ushort
    {
        /// <summary>
        /// The underlying type is WMI's uint16, so the numbers WMI gives parse.
        /// </summary>
        Other = 1,
        Unknown = 2,
        Enabled = 3,
        Disabled = 4,
        NotApplicable = 5,
    }
}
