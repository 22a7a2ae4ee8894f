/*
 * Base of readers for one named log on one agent: the public ReadPage and ReadFilteredPage forward
 * to protected abstract fetch methods that subclasses implement.
 */
using TalviVel.Shared.AgentAPI.SOAP;
using TalviVel.UI.Shared.Business.Agents;

namespace TalviVel.UI.Shared.Business.Log.Reader
{
    /// <summary>
    /// Pages through a log of an agent; subclasses supply how a page is fetched.
    /// </summary>
    public abstract class AbstractLogFilePageReader
    {
        /// <summary>
        /// Protected so subclasses can use the agent and log name when fetching pages; both are set
        /// once by the constructor.
        /// </summary>
        protected IAgentInternal agent;
        protected string logName;

        internal AbstractLogFilePageReader(IAgentInternal agent, string logName)
        {
            this.agent = agent;
            this.logName = logName;
        }

        public LogPage ReadPage(LogBrowseInfo logBrowseInfo)
        {
            return GetLogPage(logBrowseInfo);
        }

        public FilteredLogPage ReadFilteredPage(FilteredLogBrowseInfo logBrowseInfo)
        {
            return GetFilteredLogPage(logBrowseInfo);
        }

        protected abstract LogPage GetLogPage(LogBrowseInfo logBrowseInfo);

        protected abstract FilteredLogPage GetFilteredLogPage(FilteredLogBrowseInfo logBrowseInfo);
    }
}
