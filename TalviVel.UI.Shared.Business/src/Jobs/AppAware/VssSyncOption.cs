using System;

namespace TalviVel.UI.Shared.Business.Jobs.AppAware
{
    /// <summary>
    /// How a virtual machine's disks are made consistent before the snapshot.
    /// </summary>
    public enum VssSyncOption
    {
        CrashConsistent,
        VssFull,
        VssCopy
    }

    /// <summary>
    /// Converts <see cref="VssSyncOption"/> to and from the agent's vSphere text.
    /// </summary>
    public static class VssSyncOptionExtensions
    {
        /// <summary>
        /// The option the text names, case-insensitively; text naming none gives
        /// <see cref="VssSyncOption.CrashConsistent"/>.
        /// </summary>
        public static VssSyncOption FromVSphereString(this string value)
        {
            VssSyncOption option;
            return Enum.TryParse(value, true, out option) && Enum.IsDefined(typeof(VssSyncOption), option) ? option : VssSyncOption.CrashConsistent;
        }

        public static string ToVSphereString(this VssSyncOption option)
        {
            return option.ToString();
        }
    }
}
