using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using TalviVel.Shared.AgentAPI.SOAP;
using TalviVel.UI.Shared.Business.Agents.Vsphere;
using TalviVel.UI.Shared.Business.Browsing;
using TalviVel.UI.Shared.Business.Jobs;
using TalviVel.UI.Shared.Business.Log.Reader;
using TalviVel.UI.Shared.Business.Processes;
using TalviVel.UI.Shared.Business.Repositories;
using TalviVel.UI.Shared.Business.Vaults;
using TalviVel.UI.Shared.DataAccess;

namespace TalviVel.UI.Shared.Business.Agents.Decorators
{
    /// <summary>
    /// Forwards every call to the agent it wraps (also the vSphere and cluster members, so the
    /// agent stays usable as its own kind); before a new job is created it adds the default
    /// retentions the agent's configuration lacks.
    /// </summary>
    public partial class AgentUploadsMissingRetentions : IAgentAPIInternal, IVsphereAgent, IClusterAgent
    {
        private readonly IAgentAPIInternal agent;
        private readonly IDefaultRetentionRepository retentionRepository;

        public AgentUploadsMissingRetentions(IAgentAPIInternal agent, IDefaultRetentionRepository retentionRepository)
        {
            if (agent == null)
            {
                throw new ArgumentNullException("agent");
            }
            this.agent = agent;
            this.retentionRepository = retentionRepository;
        }

        /// <summary>
        /// Adds to the agent's configuration the default retentions whose name (in any case) it
        /// doesn't hold; saves nothing when none is missing.
        /// </summary>
        internal void UploadMissingRetentions()
        {
            AgentConfig configuration = agent.AgentAccess.LoadAgentConfiguration();
            RetentionSettings[] present = configuration.retentions ?? new RetentionSettings[0];
            List<RetentionSettings> missing = retentionRepository.GetDefaultRetentions()
                .Where(d => !present.Any(r => string.Equals(r.name, d.Name, StringComparison.OrdinalIgnoreCase)))
                .Select(d => d.ToSoapObject()).ToList();
            if (missing.Count == 0)
            {
                return;
            }
            configuration.retentions = present.Concat(missing).ToArray();
            agent.AgentAccess.SaveAgentConfiguration(configuration);
        }

        public IAgentAccess AgentAccess { get { return agent.AgentAccess; } }

        public SystemInfo SystemInfo { get { return agent.SystemInfo; } }

        public AgentFeatures AgentFeatures { get { return agent.AgentFeatures; } }

        public IEnumerable<Process> LoadProcessCollection() { return agent.LoadProcessCollection(); }

        public IEnumerable<JobInfo> LoadJobInfoCollection() { return agent.LoadJobInfoCollection(); }

        public IBrowseTree GetObjectBrowseTree(JobType jobType) { return agent.GetObjectBrowseTree(jobType); }

        public VaultCollection LoadVaultCollection() { return agent.LoadVaultCollection(); }

        public AbstractLogFilePageReader GetLogFilePageReader(string logName) { return agent.GetLogFilePageReader(logName); }

        /// <summary>
        /// Throws InvalidCastException when the wrapped agent is no vSphere agent.
        /// </summary>
        public ReadOnlyCollection<VsphereDatastore> LoadVsphereDatastoreCollection(string filter)
        {
            return ((IVsphereAgent)agent).LoadVsphereDatastoreCollection(filter);
        }

        public bool SupportSingleVMMount() { return ((IVsphereAgent)agent).SupportSingleVMMount(); }
    }
}
