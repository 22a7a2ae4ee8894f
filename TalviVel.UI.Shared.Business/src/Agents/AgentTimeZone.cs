using System;
using System.Globalization;
using System.Text.RegularExpressions;

namespace TalviVel.UI.Shared.Business.Agents
{
    /// <summary>
    /// Reads the agent's TimeZone option.
    /// </summary>
    public static class AgentTimeZone
    {
        private static readonly Regex offsetPattern = new Regex(@"^(?:UTC|GMT)?\s*([+-])(\d{1,2})(?::?(\d{2}))?$", RegexOptions.IgnoreCase);

        /// <summary>
        /// A time zone id known to this system, or a fixed offset written "UTC+hh:mm" (also "GMT",
        /// or without prefix); "UTC" alone is UTC. Other text throws TimeZoneNotFoundException.
        /// </summary>
        public static TimeZoneInfo FromString(string timeZone)
        {
            if (timeZone == null)
            {
                throw new ArgumentNullException("timeZone");
            }
            string text = timeZone.Trim();
            if (string.Equals(text, "UTC", StringComparison.OrdinalIgnoreCase) || string.Equals(text, "GMT", StringComparison.OrdinalIgnoreCase))
            {
                return TimeZoneInfo.Utc;
            }

            Match match = offsetPattern.Match(text);
            if (match.Success)
            {
                var offset = new TimeSpan(int.Parse(match.Groups[2].Value, CultureInfo.InvariantCulture),
                    match.Groups[3].Success ? int.Parse(match.Groups[3].Value, CultureInfo.InvariantCulture) : 0, 0);
                if (match.Groups[1].Value == "-")
                {
                    offset = offset.Negate();
                }
                return TimeZoneInfo.CreateCustomTimeZone(text, offset, text, text);
            }

            return TimeZoneInfo.FindSystemTimeZoneById(text);
        }
    }
}
