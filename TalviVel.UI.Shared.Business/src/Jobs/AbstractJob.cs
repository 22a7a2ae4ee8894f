using System;
using System.Collections.Generic;
using System.Linq;
using TalviVel.Shared.AgentAPI.SOAP;
using TalviVel.UI.Shared.Business.Agents;
using TalviVel.UI.Shared.Business.Agents.Configuration;
using TalviVel.UI.Shared.Business.Browsing;
using TalviVel.UI.Shared.Business.Browsing.Catalog;
using TalviVel.UI.Shared.Business.Browsing.FileSystem.Catalog;
using TalviVel.UI.Shared.Business.Jobs.AppAware;
using TalviVel.UI.Shared.Business.Jobs.Encryption;
using TalviVel.UI.Shared.Business.Jobs.Log;
using TalviVel.UI.Shared.Business.Jobs.Processing;
using TalviVel.UI.Shared.Business.Jobs.Restore;
using TalviVel.UI.Shared.Business.Processes;
using TalviVel.UI.Shared.Business.Vaults;

namespace TalviVel.UI.Shared.Business.Jobs
{
    /// <summary>
    /// Base of every job: what all jobs load from and write to the agent's job configuration.
    /// </summary>
    [Serializable]
    public abstract class AbstractJob : BusinessObject, IJob
    {
        protected IAgentInternal agent;
        protected AgentConfiguration agentConfiguration;
        protected JobReference jobReference;
        protected ProcessingOptions processingOptions;
        protected Include.BackupSelectionItemCollection includeItemCollection = new Include.BackupSelectionItemCollection();
        protected Include.BackupSelectionItemCollection excludeItemCollection = new Include.BackupSelectionItemCollection();

        /// <summary>
        /// The configuration the job was loaded from: its sources and parameters are written back
        /// as they were loaded. Null for a new job.
        /// </summary>
        private readonly JobConfig jobConfig;
        private VaultReference vaultReference;
        private LogOptions logOptions;

        #region Constructors

        /// <summary>
        /// Constructor used while loading jobs from the agent's list.
        /// </summary>
        internal AbstractJob(JobConfig jobConfig, AgentConfiguration agentConfiguration, IAgentInternal agent)
            : this(agent)
        {
            this.jobConfig = jobConfig;
            this.agentConfiguration = agentConfiguration;
            jobReference = new JobReference(jobConfig.id);
            Name = jobConfig.name;
            if (!string.IsNullOrEmpty(jobConfig.vaultId))
            {
                vaultReference = new VaultReference(new Guid(jobConfig.vaultId));
            }
            EncryptionOptions = new EncryptionOptions(jobConfig.parameters);

            if (jobConfig.sources != null)
            {
                LoadIncludeItems(jobConfig.sources);
                LoadExcludeItems(jobConfig.sources);
            }
            LoadProcessingOptions(jobConfig.processing ?? new JobProcessing());
            LoadAppAwareSettings(jobConfig);
        }

        /// <summary>
        /// Constructor used while adding a new job for the vault; the job gets a new id.
        /// </summary>
        internal AbstractJob(AgentConfiguration agentConfiguration, IAgentInternal agent, VaultReference vaultReference)
            : this(agent)
        {
            this.agentConfiguration = agentConfiguration;
            this.vaultReference = vaultReference;
            jobReference = new JobReference(Guid.NewGuid().ToString());
            EncryptionOptions = new EncryptionOptions(null);
            CreateProcessingOptions();
        }

        /// <summary>
        /// Constructor of a job that only knows its agent.
        /// </summary>
        internal AbstractJob(IAgentInternal agent)
        {
            this.agent = agent;
        }

        #endregion Constructors

        public string Name { get; set; }

        /// <summary>
        /// The type the agent lists the job under; set by the agent that made the job.
        /// </summary>
        public JobType JobType { get; internal set; }

        public JobReference JobReference
        {
            get { return jobReference; }
        }

        public VaultReference VaultReference
        {
            get { return vaultReference; }
        }

        public Include.BackupSelectionItemCollection IncludeItems
        {
            get { return includeItemCollection; }
        }

        public VmAppAwareSettings AppAwareSettings { get; set; }

        public EncryptionOptions EncryptionOptions { get; private set; }

        public LogOptions LogOptions
        {
            get { return logOptions = logOptions ?? new LogOptions(agent.AgentFeatures.SupportsExposeLogOptions); }
        }

        /// <summary>
        /// Jobs that can't be mounted keep this false.
        /// </summary>
        public virtual bool SupportMount
        {
            get { return false; }
        }

        public virtual MountCapabilityStatus MountCapabilityStatus
        {
            get { return MountCapabilityStatus.Undefined; }
        }

        public abstract AbstractRestoreOptions GetDefaultRestoreOptions();

        /// <summary>
        /// Fills in the defaults every restore shares and returns the same options.
        /// </summary>
        protected AbstractRestoreOptions GetDefaultRestoreOptions(AbstractRestoreOptions restoreOptions)
        {
            restoreOptions.JobReference = jobReference;
            restoreOptions.LogDetailLevel = LogDetailLevel.Summary;
            restoreOptions.UseAllAvailableBandwidth = true;
            return restoreOptions;
        }

        public virtual BackupOptions GetDefaultBackupOptions()
        {
            return new BackupOptions(ProcessingToSoapObject());
        }

        public virtual IBrowseTree GetCatalogBrowseTree(IEnumerable<uint> safesetIds, PropertyBag propertyBag = null)
        {
            return new CatalogBrowseTree(agent, jobReference, safesetIds);
        }

        public IBrowseTree GetCatalogBrowseTree(uint safesetId, PropertyBag propertyBag = null)
        {
            return GetCatalogBrowseTree(new List<uint> { safesetId }, propertyBag);
        }

        public virtual ICatalogSearcher GetCatalogSearcher(IEnumerable<uint> safesetIds)
        {
            return new FileSystemCatalogSearcher(agent, jobReference, safesetIds, JobType);
        }

        public IEnumerable<Safeset> LoadSafesets()
        {
            return agent.LoadSafesets(VaultId, jobReference.JobId).Select(safeset => new Safeset(safeset)).ToList();
        }

        public int DownloadCatalogFromVault(uint[] safesetIds, string password)
        {
            return agent.DownloadCatalogFromVault(VaultId, jobReference.JobId, safesetIds, password);
        }

        public Progress LoadProcessProgress(int processId)
        {
            return agent.LoadProcessProgress(processId);
        }

        public void Save()
        {
            Validate();
            agent.SaveJob(ToSoapObject());
        }

        protected VaultFeatures GetVaultFeatures()
        {
            return agent.GetVaultFeatures(VaultId);
        }

        private string VaultId
        {
            get { return VaultReference.VaultComputerId.ToString(); }
        }

        /// <summary>
        /// Checks what every job needs before it is saved; nothing so far.
        /// </summary>
        internal virtual void Validate()
        {
        }

        internal virtual JobConfig ToSoapObject()
        {
            return new JobConfig
            {
                id = jobReference.JobId,
                name = Name,
                Type = JobType == null ? null : JobType.OriginalValue,
                vaultId = vaultReference == null ? null : VaultId,
                sources = jobConfig == null ? null : jobConfig.sources,
                parameters = jobConfig == null ? null : jobConfig.parameters,
                processing = ProcessingToSoapObject(),
            };
        }

        private JobProcessing ProcessingToSoapObject()
        {
            return processingOptions == null ? new JobProcessing() : processingOptions.ToSoapObject();
        }

        /// <summary>
        /// A new job keeps the agent's default processing.
        /// </summary>
        protected virtual void CreateProcessingOptions()
        {
            processingOptions = new ProcessingOptions(new JobProcessing());
        }

        protected virtual void LoadProcessingOptions(JobProcessing jobProcessing)
        {
            processingOptions = new ProcessingOptions(jobProcessing);
        }

        /// <summary>
        /// Loads the include items of the first source; jobs with several sources load the rest.
        /// </summary>
        protected virtual void LoadIncludeItems(JobSource[] jobSources)
        {
            if (jobSources.Length > 0)
            {
                foreach (var item in new Include.BackupSelectionItemCollection(jobSources[0], this, true))
                {
                    includeItemCollection.Add(item);
                }
            }
        }

        /// <summary>
        /// Loads the exclude items of the first source; jobs with several sources load the rest.
        /// </summary>
        protected virtual void LoadExcludeItems(JobSource[] jobSources)
        {
            if (jobSources.Length > 0)
            {
                foreach (var item in new Include.BackupSelectionItemCollection(jobSources[0], this, false))
                {
                    excludeItemCollection.Add(item);
                }
            }
        }

        /// <summary>
        /// Only virtual-machine jobs have application-aware settings.
        /// </summary>
        protected virtual void LoadAppAwareSettings(JobConfig jobConfig)
        {
        }
    }
}
