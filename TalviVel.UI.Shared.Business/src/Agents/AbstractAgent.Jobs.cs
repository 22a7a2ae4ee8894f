/*
 * Turns job listings and requests for new jobs into job objects, and passes catalog, safeset and
 * mount queries straight to the agent channel. LoadJob fetches the stored job configuration
 * through the channel by the listing's job id, and CreateJob chooses the job class from the job
 * type. A null configuration means a new job for a vault; a non-null one means an existing job
 * rebuilt from it. Each job gets the agent configuration read at that moment and this agent as its
 * owner.
 */
using System;
using TalviVel.Shared.AgentAPI.SOAP;
using TalviVel.UI.Shared.Business.Jobs;
using TalviVel.UI.Shared.Business.Vaults;

namespace TalviVel.UI.Shared.Business.Agents
{
    /// <summary>
    /// The agent's jobs: each is made as the class of its job type and holds this agent.
    /// </summary>
    public abstract partial class AbstractAgent
    {
        #region IAgent
        public IJob LoadJob(JobInfo jobInfo)
        {
            // The loaded configuration selects the rebuilding constructors, so no vault reference
            // is passed. If the channel returns null, CreateJob takes the new-job branch with a
            // null vault reference.
            return CreateJob(jobInfo.JobType, agentAccess.LoadJob(jobInfo.JobReference.JobId), null);
        }

        public IJob CreateJob(JobType jobType, VaultReference vaultReference)
        {
            // The null configuration is what makes CreateJob use the new-job constructors for this
            // vault reference.
            return CreateJob(jobType, null, vaultReference);
        }
        #endregion

        #region IAgentInternal
        public MountCapabilityStatus GetMountCapabilityStatus(MountType mountType)
        {
            return agentAccess.GetMountCapabilityStatus(mountType);
        }

        public string GetFileSystemSeparator()
        {
            return agentAccess.GetFileSystemSeparator();
        }

        public void SaveJob(JobConfig jobConfig)
        {
            agentAccess.SaveJob(jobConfig);
        }

        public SafesetInfo[] LoadSafesets(string vaultId, string jobId)
        {
            return agentAccess.LoadSafesets(vaultId, jobId);
        }

        public int DownloadCatalogFromVault(string vaultId, string jobId, uint[] safesetIds, string password)
        {
            return agentAccess.DownloadCatalogFromVault(vaultId, jobId, safesetIds, password);
        }

        public CatalogEntry[] BrowseCatalog(string jobId, uint[] safesetIds, string parentPath)
        {
            return agentAccess.BrowseCatalog(jobId, safesetIds, parentPath);
        }

        public CatalogEntry[] SearchCatalog(string jobId, string jobType, uint[] safesetIds, string pattern)
        {
            return agentAccess.SearchCatalog(jobId, jobType, safesetIds, pattern);
        }
        #endregion

        /// <summary>
        /// The job of that type loaded from the configuration, or, without one, a new job for
        /// the vault.
        /// </summary>
        private AbstractJob CreateJob(JobType jobType, JobConfig jobConfig, VaultReference vaultReference)
        {
            // The agent configuration is read from the agent on every call, so each job sees the
            // settings current at that moment, at the cost of one round trip per job.
            var configuration = LoadAgentConfiguration();
            AbstractJob job;
            // EnumerationValue is cast with as to a nullable Kind, so a value that is not a Kind
            // becomes null. That null, and any Kind without a case here, goes to the default
            // branch.
            switch (jobType.EnumerationValue as JobType.Kind?)
            {
                case JobType.Kind.Unc:
                    // Every case follows one pattern: with a configuration the job is rebuilt from
                    // it, and without one a new job is made for the vault reference.
                    job = jobConfig != null ? new UNCJob(jobConfig, configuration, this) : new UNCJob(configuration, this, vaultReference);
                    break;
                case JobType.Kind.VSphere:
                    job = jobConfig != null ? new VSphereJob(jobConfig, configuration, this) : new VSphereJob(configuration, this, vaultReference);
                    break;
                case JobType.Kind.VMware:
                    job = jobConfig != null ? new VMwareJob(jobConfig, configuration, this) : new VMwareJob(configuration, this, vaultReference);
                    break;
                case JobType.Kind.SharePoint:
                    job = jobConfig != null ? new SharepointJob(jobConfig, configuration, this) : new SharepointJob(configuration, this, vaultReference);
                    break;
                case JobType.Kind.ExchangeVss:
                    job = jobConfig != null ? new ExchangeVSSJob(jobConfig, configuration, this) : new ExchangeVSSJob(configuration, this, vaultReference);
                    break;
                default:
                    // OriginalValue goes into the message because the cast value may be null here.
                    throw new NotSupportedException("No job class for job type " + jobType.OriginalValue);
            }
            // The type is set after construction on whichever branch built the job, so the
            // returned job always carries the JobType instance the caller passed.
            job.JobType = jobType;
            return job;
        }
    }
}
