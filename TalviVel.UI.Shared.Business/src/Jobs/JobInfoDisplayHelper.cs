namespace TalviVel.UI.Shared.Business.Jobs
{
    /// <summary>
    /// The agent names a process's job "&lt;job name&gt; (&lt;command&gt;)".
    /// </summary>
    public static class JobInfoDisplayHelper
    {
        /// <summary>
        /// The job name inside a process's decorated job name; an undecorated name is returned as
        /// it is.
        /// </summary>
        public static string ExtractJobName(string processJobName)
        {
            if (string.IsNullOrEmpty(processJobName) || !processJobName.EndsWith(")"))
            {
                return processJobName;
            }
            int start = processJobName.LastIndexOf(" (");
            return start < 0 ? processJobName : processJobName.Substring(0, start);
        }
    }
}
