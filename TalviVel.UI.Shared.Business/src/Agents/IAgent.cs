using System.Collections.Generic;
using TalviVel.UI.Shared.Business.Browsing;
using TalviVel.UI.Shared.Business.Jobs;
using TalviVel.UI.Shared.Business.Log.Reader;
using TalviVel.UI.Shared.Business.Processes;
using TalviVel.UI.Shared.Business.Vaults;

namespace TalviVel.UI.Shared.Business.Agents
{
    /// <summary>
    /// A backup agent.
    /// </summary>
    public partial interface IAgent
    {
        SystemInfo SystemInfo { get; }

        AgentFeatures AgentFeatures { get; }

        /// <summary>
        /// The processes running on the agent.
        /// </summary>
        IEnumerable<Process> LoadProcessCollection();

        /// <summary>
        /// The agent's jobs.
        /// </summary>
        IEnumerable<JobInfo> LoadJobInfoCollection();

        /// <summary>
        /// The objects the agent can back up with that job type (e.g. the SQL instances).
        /// </summary>
        IBrowseTree GetObjectBrowseTree(JobType jobType);

        /// <summary>
        /// The agent's vault registrations.
        /// </summary>
        VaultCollection LoadVaultCollection();

        /// <summary>
        /// A reader of the pages of the agent's log of that name.
        /// </summary>
        AbstractLogFilePageReader GetLogFilePageReader(string logName);
    }
}
