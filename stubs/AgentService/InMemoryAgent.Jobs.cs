// Stand-in for the backup agent's web service (its job side): the agent's job configurations,
// the safesets of each job on its vaults with their catalogs, and catalog downloads from the
// vault, run as agent processes that end by themselves.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using TalviVel.Shared.AgentAPI.SOAP;
using TalviVel.Shared.Constants;
using Errors = TalviVel.Shared.AgentStatusCodes.Errors;

namespace TalviVel.AgentService
{
    public partial class InMemoryAgent
    {
        private class SafesetEntry
        {
            internal string VaultId;
            internal string JobId;
            internal SafesetInfo Info;
            internal string Password;
            internal List<CatalogEntry> Catalog;
            /// <summary>The last download of the catalog to the agent; null before any.</summary>
            internal ProcessEntry Download;

            /// <summary>The catalog is on the agent once a download ran to its end.</summary>
            internal bool CatalogOnAgent
            {
                get { return Download != null && !Download.Terminated && !Download.Current.isAlive; }
            }
        }

        private readonly Dictionary<string, JobConfig> jobConfigs = new Dictionary<string, JobConfig>(StringComparer.OrdinalIgnoreCase);
        private readonly List<SafesetEntry> safesets = new List<SafesetEntry>();
        private readonly Dictionary<MountType, MountCapabilityStatus> mountCapabilities = new Dictionary<MountType, MountCapabilityStatus>();

        #region Setup
        /// <summary>
        /// A safeset of the job on the vault, with its catalog (on the vault only, until it is
        /// downloaded). The password is the one an encrypted safeset's catalog needs.
        /// </summary>
        public void AddSafeset(string vaultId, string jobId, SafesetInfo safeset, string password, params CatalogEntry[] catalog)
        {
            lock (stateLock)
            {
                FindVault(vaultId);
                safesets.Add(new SafesetEntry { VaultId = vaultId, JobId = jobId, Info = Copy(safeset), Password = password, Catalog = catalog.Select(Copy).ToList() });
            }
        }

        /// <summary>How many progress polls a catalog download reports running before it ends (1 at first).</summary>
        public int CatalogDownloadPolls { get; set; } = 1;

        /// <summary>Whether the agent can mount with that type; Undefined at first.</summary>
        public void SetMountCapability(MountType mountType, MountCapabilityStatus status) { lock (stateLock) mountCapabilities[mountType] = status; }
        #endregion

        #region IAgentAccess
        public JobConfig LoadJob(string jobId)
        {
            lock (stateLock)
            {
                Check("LoadJob");
                JobConfig config;
                if (jobId == null || !jobConfigs.TryGetValue(jobId, out config)) throw Failure(Errors.objectNotFound, "No job " + jobId + ".");
                return Copy(config);
            }
        }

        /// <summary>
        /// Stores the job and lists it. A job without id or name gives badData; a name another
        /// job holds gives configFileExists.
        /// </summary>
        public void SaveJob(JobConfig jobConfig)
        {
            lock (stateLock)
            {
                Check("SaveJob");
                if (string.IsNullOrEmpty(jobConfig.id) || string.IsNullOrEmpty(jobConfig.name)) throw Failure(Errors.badData, "A job needs an id and a name.");
                ListJob(jobConfig.name, Summary(jobConfig));
                jobConfigs[jobConfig.id] = Copy(jobConfig);
            }
        }

        /// <summary>A job copied from the vault gets the configuration the vault holds.</summary>
        partial void OnJobDownloaded(JobConfig job)
        {
            jobConfigs[job.id] = Copy(job);
        }

        public MountCapabilityStatus GetMountCapabilityStatus(MountType mountType)
        {
            lock (stateLock)
            {
                Check("GetMountCapabilityStatus");
                MountCapabilityStatus status;
                return mountCapabilities.TryGetValue(mountType, out status) ? status : MountCapabilityStatus.Undefined;
            }
        }

        /// <summary>"\" on Windows, "/" elsewhere.</summary>
        public string GetFileSystemSeparator()
        {
            lock (stateLock) { Check("GetFileSystemSeparator"); return systemInformation.osSuperType == OperatingSystemSuperType.Windows ? "\\" : "/"; }
        }

        public SafesetInfo[] LoadSafesets(string vaultId, string jobId)
        {
            lock (stateLock)
            {
                Check("LoadSafesets");
                FindVault(vaultId);
                return safesets.Where(s => new Guid(s.VaultId) == new Guid(vaultId) && string.Equals(s.JobId, jobId, StringComparison.OrdinalIgnoreCase))
                    .Select(s => Copy(s.Info)).ToArray();
            }
        }

        /// <summary>
        /// Starts a download process for the safesets; a missing safeset gives objectNotFound, a
        /// wrong password for an encrypted one badData.
        /// </summary>
        public int DownloadCatalogFromVault(string vaultId, string jobId, uint[] safesetIds, string password)
        {
            lock (stateLock)
            {
                Check("DownloadCatalogFromVault");
                var entries = safesetIds.Select(id => FindSafeset(jobId, id)).ToList();
                if (entries.Any(s => s.Info.encrypted && s.Password != password)) throw Failure(Errors.badData, "Wrong password for an encrypted safeset.");
                JobConfig config;
                var steps = Enumerable.Repeat(new ProcessProgress { isAlive = true }, CatalogDownloadPolls).Concat(new[] { new ProcessProgress() });
                int processId = AddProcess(new ProcessInfo
                {
                    jobId = jobId,
                    jobName = jobConfigs.TryGetValue(jobId, out config) ? config.name : jobId,
                    command = "CatalogDownload"
                }, steps.ToArray());
                var process = FindProcess(processId);
                entries.ForEach(s => s.Download = process);
                return processId;
            }
        }

        /// <summary>
        /// The items of the safesets' catalogs below the path (an item's path is its parent's path
        /// and its name joined by "/", a root's path its name). A catalog not downloaded to the
        /// agent gives objectNotFound.
        /// </summary>
        public CatalogEntry[] BrowseCatalog(string jobId, uint[] safesetIds, string parentPath)
        {
            lock (stateLock)
            {
                Check("BrowseCatalog");
                return LocalCatalogs(jobId, safesetIds)
                    .Where(e => e.path == (parentPath == null ? e.name : parentPath + "/" + e.name)).ToArray();
            }
        }

        /// <summary>
        /// The items of the safesets' catalogs whose name matches the pattern; nothing when the job
        /// is not of that type.
        /// </summary>
        public CatalogEntry[] SearchCatalog(string jobId, string jobType, uint[] safesetIds, string pattern)
        {
            lock (stateLock)
            {
                Check("SearchCatalog");
                var entries = LocalCatalogs(jobId, safesetIds);
                JobConfig config;
                if (!jobConfigs.TryGetValue(jobId, out config) || !string.Equals(config.Type, jobType, StringComparison.OrdinalIgnoreCase)) return new CatalogEntry[0];
                var regex = new Regex("^" + Regex.Escape(pattern).Replace(@"\*", ".*").Replace(@"\?", ".") + "$", RegexOptions.IgnoreCase);
                return entries.Where(e => regex.IsMatch(e.name)).ToArray();
            }
        }
        #endregion

        private SafesetEntry FindSafeset(string jobId, uint safesetId)
        {
            var safeset = safesets.FirstOrDefault(s => string.Equals(s.JobId, jobId, StringComparison.OrdinalIgnoreCase) && s.Info.id == safesetId);
            if (safeset == null) throw Failure(Errors.objectNotFound, "No safeset " + safesetId + " of job " + jobId + ".");
            return safeset;
        }

        /// <summary>The downloaded catalogs' items, each path once.</summary>
        private List<CatalogEntry> LocalCatalogs(string jobId, uint[] safesetIds)
        {
            var entries = safesetIds.Select(id => FindSafeset(jobId, id)).ToList();
            if (entries.Any(s => !s.CatalogOnAgent)) throw Failure(Errors.objectNotFound, "The catalog is not on the agent; download it from the vault.");
            return entries.SelectMany(s => s.Catalog).GroupBy(e => e.path).Select(g => Copy(g.First())).ToList();
        }
    }
}
