/*
 * Holds the channel to one agent and the system information read from it. It exposes the agent's
 * processes, jobs, vaults, logs, browse trees and feature checks. Most members pass straight
 * through to IAgentAccess. Those that return business objects wrap each raw result and give it
 * this agent, so the object can make further calls through it. Collections come back as
 * materialised lists: they reflect the agent at the time of the call, and later changes on the
 * agent do not show in them.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using TalviVel.Shared.AgentAPI.SOAP;
using TalviVel.UI.Shared.Business.Agents.Configuration;
using TalviVel.UI.Shared.Business.Browsing;
using TalviVel.UI.Shared.Business.Jobs;
using TalviVel.UI.Shared.Business.Log.Reader;
using TalviVel.UI.Shared.Business.Processes;
using TalviVel.UI.Shared.Business.Vaults;
using TalviVel.UI.Shared.DataAccess;

namespace TalviVel.UI.Shared.Business.Agents
{
    /// <summary>
    /// Common part of the agent classes: every call goes to the agent through its
    /// <see cref="IAgentAccess"/>, and what comes back is wrapped in business objects that hold
    /// this agent.
    /// </summary>
    public abstract partial class AbstractAgent : IAgentAPIInternal, IAgentInternal
    {
        /// <summary>
        /// Protected so derived agent classes can call the agent directly; it is also published
        /// through the AgentAccess property.
        /// </summary>
        protected readonly IAgentAccess agentAccess;
        private readonly SystemInfo systemInfo;
        private readonly AgentFeatures agentFeatures;

        /// <summary>
        /// Both arguments are required, and the null checks throw before any field is set.
        /// </summary>
        protected AbstractAgent(IAgentAccess agentAccess, SystemInfo systemInfo)
        {
            if (agentAccess == null)
            {
                throw new ArgumentNullException("agentAccess");
            }
            if (systemInfo == null)
            {
                throw new ArgumentNullException("systemInfo");
            }
            this.agentAccess = agentAccess;
            this.systemInfo = systemInfo;
            // AgentFeatures is built last and given this agent, so by then agentAccess and
            // systemInfo are already set.
            this.agentFeatures = new AgentFeatures(this);
        }

        #region IAgent
        public SystemInfo SystemInfo
        {
            get { return systemInfo; }
        }

        public AgentFeatures AgentFeatures
        {
            get { return agentFeatures; }
        }

        public IAgentAccess AgentAccess
        {
            get { return agentAccess; }
        }

        public IEnumerable<Process> LoadProcessCollection()
        {
            // ToList runs the query now, with one call to the agent, and AsReadOnly keeps callers
            // from changing the list. Without ToList, each enumeration would call the agent again.
            return agentAccess.LoadProcesses().Select(p => new Process(p, this)).ToList().AsReadOnly();
        }

        public IEnumerable<JobInfo> LoadJobInfoCollection()
        {
            return ToJobInfos(agentAccess.LoadJobList());
        }

        public IBrowseTree GetObjectBrowseTree(JobType jobType)
        {
            // The tree is built without any call to the agent; it only holds this agent and the
            // job type.
            return new ObjectBrowseTree(this, jobType);
        }

        public VaultCollection LoadVaultCollection()
        {
            return VaultCollection.Load(agentAccess, this);
        }

        public AbstractLogFilePageReader GetLogFilePageReader(string logName)
        {
            return new AgentLogFilePageReader(this, logName);
        }
        #endregion

        #region IAgentInternal
        public IEnumerable<JobType> LoadJobTypes()
        {
            return agentAccess.LoadJobTypes().Select(t => new JobType(t)).ToList();
        }

        public bool CanTestEmailConfiguration
        {
            // The agent is asked on every read of this property; the answer is not cached.
            get { return agentAccess.IsOperationSupported("TestEmailConfiguration"); }
        }

        public bool CanRetrievePathForLogFile
        {
            get { return agentAccess.IsOperationSupported("GetLogFilePath"); }
        }

        public string[] GetFeatureOptions(string featureOption)
        {
            return agentAccess.GetFeatureOptions(featureOption);
        }

        public VaultFeatures GetVaultFeatures(string vaultId)
        {
            return new VaultFeatures(agentAccess.GetVaultFeatures(vaultId));
        }

        public ReadOnlyCollection<Computer> LoadVaultComputers(VaultReference vaultReference)
        {
            // The vault reference is sent as its string form, while each computer keeps the
            // reference object itself and this agent.
            return agentAccess.LoadVaultComputers(vaultReference.ToString())
                .Select(c => new Computer(c, vaultReference, this)).ToList().AsReadOnly();
        }

        public ReadOnlyCollection<JobInfo> LoadJobInfoListForComputerFromVault(Computer computer)
        {
            // The computer's id comes from its SOAP form, while its vault is sent as the
            // reference's string form.
            return ToJobInfos(agentAccess.LoadVaultComputerJobs(computer.VaultReference.ToString(), computer.ToSoapObject().computerId));
        }

        public void DownloadJobForComputerFromVault(Computer computer, string jobName, string jobId)
        {
            agentAccess.DownloadVaultJob(computer.VaultReference.ToString(), computer.ToSoapObject().computerId, jobName, jobId);
        }

        public LogPage GetLogPage(string logName, LogBrowseInfo logBrowseInfo)
        {
            return agentAccess.GetLogPage(logName, logBrowseInfo);
        }

        public FilteredLogPage GetFilteredLogPage(string jobName, string logName, FilteredLogBrowseInfo logBrowseInfo)
        {
            return agentAccess.GetFilteredLogPage(jobName, logName, logBrowseInfo);
        }

        public Progress LoadProcessProgress(int processId)
        {
            return new Progress(agentAccess.GetProcessProgress(processId));
        }

        public void StopProcess(int processId)
        {
            agentAccess.StopProcess(processId);
        }

        public void TerminateProcess(int processId)
        {
            agentAccess.TerminateProcess(processId);
        }

        public void ClearProcess(int processId)
        {
            agentAccess.ClearProcess(processId);
        }

        public BrowseObject[] BrowseObjects(string jobType, string parentId)
        {
            return agentAccess.BrowseObjects(jobType, parentId);
        }
        #endregion

        /// <summary>
        /// The agent-wide settings jobs inherit.
        /// </summary>
        internal AgentConfiguration LoadAgentConfiguration()
        {
            // A new AgentConfiguration is made on each call, and it throws ArgumentNullException
            // if the agent returns no configuration.
            return new AgentConfiguration(agentAccess.LoadAgentConfiguration());
        }

        private static ReadOnlyCollection<JobInfo> ToJobInfos(JobSummary[] jobs)
        {
            // Both job-list methods use this, so the agent's own listing and a vault computer's
            // listing become the same kind of read-only JobInfo list. A null array from the agent
            // makes Select throw ArgumentNullException.
            return jobs.Select(j => new JobInfo(j)).ToList().AsReadOnly();
        }
    }
}
