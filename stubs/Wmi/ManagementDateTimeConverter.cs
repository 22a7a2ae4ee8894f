// Stand-in for System.Management.ManagementDateTimeConverter: reads WMI's DMTF datetime text.
using System.Globalization;

namespace System.Management
{
    /// <summary>Converts WMI's DMTF datetime text.</summary>
    public static class ManagementDateTimeConverter
    {
        /// <summary>
        /// Reads <c>yyyymmddHHMMSS.mmmmmmsUUU</c>, where <c>sUUU</c> is the offset from UTC in minutes,
        /// as a local time.
        /// </summary>
        public static DateTime ToDateTime(string dmtfDate)
        {
            if (dmtfDate == null || dmtfDate.Length != 25)
            {
                throw new ArgumentOutOfRangeException(nameof(dmtfDate));
            }

            var time = DateTime.ParseExact(dmtfDate.Substring(0, 21), "yyyyMMddHHmmss.ffffff", CultureInfo.InvariantCulture);
            var offset = int.Parse(dmtfDate.Substring(21), NumberStyles.AllowLeadingSign, CultureInfo.InvariantCulture);
            return DateTime.SpecifyKind(time.AddMinutes(-offset), DateTimeKind.Utc).ToLocalTime();
        }
    }
}
