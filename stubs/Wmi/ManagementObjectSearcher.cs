// Stand-in for System.Management.ManagementObjectSearcher (WMI queries), answering from WmiRepository.
using System.Text.RegularExpressions;

namespace System.Management
{
    /// <summary>Runs a WQL <c>SELECT ... FROM &lt;class&gt;</c> query; only the class name is read.</summary>
    public class ManagementObjectSearcher
    {
        private readonly string queryString;

        public ManagementObjectSearcher(string queryString)
        {
            this.queryString = queryString;
        }

        /// <summary>Returns the instances of the queried class.</summary>
        public ManagementObjectCollection Get()
        {
            var match = Regex.Match(this.queryString ?? string.Empty, @"\bFROM\s+(\w+)", RegexOptions.IgnoreCase);
            if (!match.Success)
            {
                throw new ArgumentException("Invalid query: " + this.queryString);
            }

            return new ManagementObjectCollection(WmiRepository.InstancesOf(match.Groups[1].Value));
        }
    }
}
