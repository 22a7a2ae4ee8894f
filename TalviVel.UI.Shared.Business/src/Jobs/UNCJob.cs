/*
 * Models a backup job for a network share that keeps only one source. The constructor reads the
 * share credentials and the archive-bit flag from the first job source. Include and exclude
 * loading merges selections from every source in the config. ToSoapObject writes everything back
 * onto at most one source and throws unless Credentials has a non-empty username, so credentials
 * must be set before the job is serialised. Validate and ValidateHosts reject selections whose
 * start locations are not UNC URIs or that point at more than one host.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using TalviVel.Shared.AgentAPI.SOAP;
using TalviVel.Shared.Constants;
using TalviVel.UI.Shared.Business.Agents;
using TalviVel.UI.Shared.Business.Agents.Configuration;
using TalviVel.UI.Shared.Business.Browsing;
using TalviVel.UI.Shared.Business.Browsing.FileSystem.Catalog;
using TalviVel.UI.Shared.Business.Common;
using TalviVel.UI.Shared.Business.Jobs.Processing;
using TalviVel.UI.Shared.Business.Jobs.Restore;
using TalviVel.UI.Shared.Business.Utils;
using TalviVel.UI.Shared.Business.Vaults;

namespace TalviVel.UI.Shared.Business.Jobs
{
    [Serializable]
    public class UNCJob : AbstractJob
    {
        internal UNCJob(JobConfig jobConfig, AgentConfiguration agentConfiguration, IAgentInternal agent)
            : base(jobConfig, agentConfiguration, agent)
        {
            // The constructor indexes sources[0] directly, so the config must carry at least one
            // source, and only the first credentials entry of that source is used.
            if (jobConfig.sources[0].credentials != null)
            {
                Credentials = new NetworkShareCredentials(jobConfig.sources[0].credentials[0]);
            }

            if (jobConfig.sources[0].parameters != null)
            {
                // When the first source has no parameters, the flag keeps its default of false.
                SuppressArchiveBitProcessing = jobConfig.sources[0].parameters.GetBoolParameter(FieldNames.SuppressArchiveBitProcessing);
            }
        }

        internal UNCJob(AgentConfiguration agentConfiguration, IAgentInternal agent, VaultReference vaultReference)
            : base(agentConfiguration, agent, vaultReference)
        {

        }

        public Credentials Credentials { get; set; }

        public bool SuppressArchiveBitProcessing { get; set; }

        protected override void CreateProcessingOptions()
        {
            processingOptions = new LocalFileProcessingOptions(agentConfiguration, agent.AgentFeatures.SupportedCompressionLevels, agentConfiguration.Retentions);
        }

        protected override void LoadProcessingOptions(JobProcessing jobProcessing)
        {
            processingOptions = new LocalFileProcessingOptions(jobProcessing, agent.AgentFeatures.SupportedCompressionLevels, agentConfiguration.Retentions);
        }

        public override AbstractRestoreOptions GetDefaultRestoreOptions()
        {
            return base.GetDefaultRestoreOptions(new UNCRestoreOptions());
        }

        protected override void LoadIncludeItems(JobSource[] jobSources)
        {
            base.LoadIncludeItems(jobSources);

            // The loop starts at index 1 and skips the first source; each later source with an
            // include list adds its items to includeItemCollection, so a config with three sources
            // merges the selections of sources two and three here.
            for (int i = 1; i < jobSources.Length; i++)
            {
                var jobSource = jobSources[i];
                if (jobSource.include != null)
                {
                    // The third argument is true here and false in the exclude loop, which tells
                    // the collection which list of the source to read.
                    foreach (var backupSelectionItem in new Include.BackupSelectionItemCollection(jobSource, this, true))
                    {
                        includeItemCollection.Add(backupSelectionItem);
                    }
                }
            }
        }

        protected override void LoadExcludeItems(JobSource[] jobSources)
        {
            base.LoadExcludeItems(jobSources);

            // Mirrors the include loop, adding the exclude lists of the second and later sources
            // to excludeItemCollection.
            for (int i = 1; i < jobSources.Length; i++)
            {
                var jobSource = jobSources[i];
                if (jobSource.exclude != null)
                {
                    foreach (var backupSelectionItem in new Include.BackupSelectionItemCollection(jobSource, this, false))
                    {
                        excludeItemCollection.Add(backupSelectionItem);
                    }
                }
            }
        }

        public override IBrowseTree GetCatalogBrowseTree(IEnumerable<uint> safesetIds, PropertyBag propertyBag = null)
        {
            return new UncFileSystemCatalogBrowseTree(agent, jobReference, safesetIds);
        }

        internal override JobConfig ToSoapObject()
        {
            var job = base.ToSoapObject();

            job.Type = JobTypeName.UNCJob;

            //Allow only one source, others should be left out
            if (job.sources == null)
            {
                job.sources = new[] { new JobSource(DataSourceType.UNCDataSeource) };
            }

            // A config with three sources is cut down to sources[0] alone, which then receives the
            // merged include and exclude items from all of them.
            if (job.sources.Length > 1)
            {
                job.sources = new[] { job.sources[0] };
            }

            foreach (var source in job.sources)
            {
                source.include = includeItemCollection.ToSoapObject();
                source.exclude = excludeItemCollection.ToSoapObject();
                // The check runs after include and exclude are assigned, but the exception means
                // no job is returned, so a missing or blank username stops serialisation entirely.
                if (Credentials == null || string.IsNullOrEmpty(Credentials.Username))
                {
                    throw new JobBusinessException(JobBusinessException.ReasonType.CredentialsMissing);
                }
                source.credentials = new[] { Credentials.ToSoapObject() };
                // Writing the flag into the parameters lets the constructor read it back when the
                // job is loaded again.
                source.parameters = SoapHelper.SetParameter(source.parameters, FieldNames.SuppressArchiveBitProcessing, SuppressArchiveBitProcessing);
            }

            return job;
        }

        public override ICatalogSearcher GetCatalogSearcher(IEnumerable<uint> safesetIds)
        {
            return new FileSystemCatalogSearcher(agent, this.jobReference, safesetIds, JobType.Unc);
        }

        internal override void Validate()
        {
            base.Validate();
            // The host check runs only with two or more include items, because a single selection
            // cannot span servers.
            if(this.IncludeItems.Count > 1)
            {
                ValidateHosts(IncludeItems.Select(bsi => bsi.ToSoapObject().startLocation));
            }
        }

        public static void ValidateHosts(IEnumerable<string> uncPaths)
        {
            var listPaths = uncPaths.ToList();
            // Because of short-circuiting, a Uri is built only when no path is blank; a relative
            // string makes the Uri constructor throw UriFormatException before this
            // ArgumentException is reached.
            if (listPaths.Any(string.IsNullOrWhiteSpace) ||
                !listPaths.All(path => new Uri(path).IsUnc))
            {
                throw new ArgumentException("Unc path is not well formatted. Path(s): " + string.Join(" ", listPaths), "uncPaths");
            }

            // For example, \\srv1\a and \\srv1\b yield one host and pass, while \\srv1\a and
            // \\srv2\b yield two hosts and throw.
            var listOfHosts = listPaths.Select(path => new Uri(path).Host).Distinct().ToList();
            if (listOfHosts.Count > 1)
            {
                throw new JobBusinessException(JobBusinessException.ReasonType.UncJobCannotSpanMultipleServers);
            }
        }
    }
}
