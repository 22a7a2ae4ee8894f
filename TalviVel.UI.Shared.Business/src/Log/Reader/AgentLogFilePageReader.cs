/*
 * Fetches pages of one named log from an agent for the base page reader, turning agent
 * BamsException failures into LogBusinessException with reason FailedToLoadLog.
 */
using TalviVel.UI.Shared.Business.Agents;
using TalviVel.Shared.AgentAPI.SOAP;
using TalviVel.UI.Shared.Resources;
using TalviVel.Shared;

namespace TalviVel.UI.Shared.Business.Log.Reader
{
    internal class AgentLogFilePageReader : AbstractLogFilePageReader
    {
        internal AgentLogFilePageReader(IAgentInternal agent, string logName)
            :base(agent, logName)
        {}
        protected override LogPage GetLogPage(LogBrowseInfo logBrowseInfo)
        {
            try
            {
                return agent.GetLogPage(logName, logBrowseInfo);

            }
            catch (BamsException e)
            {

                // The original agent exception is handed to the business exception, so callers
                // catch one type for any page-load failure.
                throw new LogBusinessException(LogBusinessException.ReasonType.FailedToLoadLog, e);
            }
        }
        protected override FilteredLogPage GetFilteredLogPage(FilteredLogBrowseInfo logBrowseInfo)
        {
            try
            {
                // Filtered reads pass the log name and filter settings to the agent, and their
                // failures map to the same reason as plain reads.
                return agent.GetFilteredLogPage("", logName, logBrowseInfo);

            }
            catch (BamsException e)
            {
                throw new LogBusinessException(LogBusinessException.ReasonType.FailedToLoadLog, e);
            }
        }
    }
}
