namespace TalviVel.Shared.AgentAPI.SOAP
{
    /// <summary>
    /// Which page of a log to read.
    /// </summary>
    public class LogBrowseInfo
    {
        /// <summary>Zero-based page number.</summary>
        public int pageIndex;
        /// <summary>Lines per page.</summary>
        public int pageSize;
    }

    /// <summary>
    /// Which page of the lines matching a filter to read.
    /// </summary>
    public class FilteredLogBrowseInfo : LogBrowseInfo
    {
        /// <summary>Text a line must contain (case-insensitive); empty keeps every line.</summary>
        public string filter;
    }

    /// <summary>
    /// One page of a log.
    /// </summary>
    public class LogPage
    {
        public string[] lines;
        public int pageIndex;
        public int pageCount;
    }

    /// <summary>
    /// One page of the lines of a log that match a filter.
    /// </summary>
    public class FilteredLogPage : LogPage
    {
    }
}
