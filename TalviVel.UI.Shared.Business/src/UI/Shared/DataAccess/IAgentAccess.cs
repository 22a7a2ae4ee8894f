using System.Collections.ObjectModel;
using TalviVel.Shared.AgentAPI.SOAP;

namespace TalviVel.UI.Shared.DataAccess
{
    /// <summary>
    /// The channel to one backup agent's web service: one method per agent operation. Agent-side
    /// failures are raised as <see cref="TalviVel.Shared.BamsException"/>.
    /// </summary>
    public partial interface IAgentAccess
    {
        SystemInformation GetSystemInformation();

        /// <summary>Whether the agent offers the named operation (e.g. "TestEmailConfiguration").</summary>
        bool IsOperationSupported(string operationName);

        /// <summary>The values of a feature option; null when the agent doesn't know the option.</summary>
        string[] GetFeatureOptions(string featureOption);

        string[] LoadJobTypes();

        AgentConfig LoadAgentConfiguration();

        void SaveAgentConfiguration(AgentConfig configuration);

        Collection<VaultSettings> LoadVaultList();

        VaultFeature[] GetVaultFeatures(string vaultId);

        VaultComputer[] LoadVaultComputers(string vaultId);

        JobSummary[] LoadVaultComputerJobs(string vaultId, string computerId);

        void DownloadVaultJob(string vaultId, string computerId, string jobName, string jobId);

        JobSummary[] LoadJobList();

        LogPage GetLogPage(string logName, LogBrowseInfo browseInfo);

        /// <summary>A page of the lines matching the filter of the job's log; an empty job name means the agent's own log.</summary>
        FilteredLogPage GetFilteredLogPage(string jobName, string logName, FilteredLogBrowseInfo browseInfo);

        ProcessInfo[] LoadProcesses();

        ProcessProgress GetProcessProgress(int processId);

        void StopProcess(int processId);

        void TerminateProcess(int processId);

        void ClearProcess(int processId);

        /// <summary>The objects of that job type below the given parent; the roots for a null parent.</summary>
        BrowseObject[] BrowseObjects(string jobType, string parentId);

        /// <summary>The datastores whose name contains the filter; all for a null or empty filter.</summary>
        Datastore[] LoadVsphereDatastores(string filter);
    }
}
