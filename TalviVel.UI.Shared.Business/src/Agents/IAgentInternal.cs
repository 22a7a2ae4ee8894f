/*
 * Declares the calls business objects make on their agent: feature and capability checks, vault
 * computers and their jobs, log pages, process control and object browsing. AbstractAgent
 * implements each member, mostly as a direct call to its channel. It passes itself to the objects
 * it creates so they can use this interface.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using TalviVel.Shared.AgentAPI.SOAP;
using TalviVel.UI.Shared.Business.Jobs;
using TalviVel.UI.Shared.Business.Processes;
using TalviVel.UI.Shared.Business.Vaults;

namespace TalviVel.UI.Shared.Business.Agents
{
    /// <summary>
    /// The agent API that business objects use; the agent classes implement it and hand out
    /// themselves.
    /// </summary>
    public partial interface IAgentInternal
    {
        SystemInfo SystemInfo { get; }

        AgentFeatures AgentFeatures { get; }

        /// <summary>
        /// AbstractAgent wraps each job type the agent reports and returns a list, so enumerating
        /// the result twice does not call the agent again.
        /// </summary>
        IEnumerable<JobType> LoadJobTypes();

        bool CanTestEmailConfiguration { get; }

        bool CanRetrievePathForLogFile { get; }

        /// <summary>Null when the agent doesn't know the option.</summary>
        string[] GetFeatureOptions(string featureOption);

        VaultFeatures GetVaultFeatures(string vaultId);

        ReadOnlyCollection<Computer> LoadVaultComputers(VaultReference vaultReference);

        ReadOnlyCollection<JobInfo> LoadJobInfoListForComputerFromVault(Computer computer);

        void DownloadJobForComputerFromVault(Computer computer, string jobName, string jobId);

        LogPage GetLogPage(string logName, LogBrowseInfo logBrowseInfo);

        FilteredLogPage GetFilteredLogPage(string jobName, string logName, FilteredLogBrowseInfo logBrowseInfo);

        Progress LoadProcessProgress(int processId);

        /// <summary>
        /// In AbstractAgent, Stop, Terminate and Clear each pass the agent's process id on
        /// unchanged.
        /// </summary>
        void StopProcess(int processId);

        void TerminateProcess(int processId);

        void ClearProcess(int processId);

        BrowseObject[] BrowseObjects(string jobType, string parentId);
    }
}
