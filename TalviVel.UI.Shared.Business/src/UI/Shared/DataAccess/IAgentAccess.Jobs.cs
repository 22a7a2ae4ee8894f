using TalviVel.Shared.AgentAPI.SOAP;

namespace TalviVel.UI.Shared.DataAccess
{
    /// <summary>
    /// The agent operations on jobs, their safesets and catalogs.
    /// </summary>
    public partial interface IAgentAccess
    {
        JobConfig LoadJob(string jobId);

        /// <summary>Adds the job, or replaces the job with the same id.</summary>
        void SaveJob(JobConfig jobConfig);

        MountCapabilityStatus GetMountCapabilityStatus(MountType mountType);

        /// <summary>The separator of paths on the agent's file system.</summary>
        string GetFileSystemSeparator();

        SafesetInfo[] LoadSafesets(string vaultId, string jobId);

        /// <summary>Starts copying the safesets' catalogs from the vault to the agent; returns the process id.</summary>
        int DownloadCatalogFromVault(string vaultId, string jobId, uint[] safesetIds, string password);

        /// <summary>The catalog items of the safesets below the given path; the roots for a null path.</summary>
        CatalogEntry[] BrowseCatalog(string jobId, uint[] safesetIds, string parentPath);

        /// <summary>The catalog items of the safesets whose name matches the pattern ("*", "?"), read as catalogs of the job type.</summary>
        CatalogEntry[] SearchCatalog(string jobId, string jobType, uint[] safesetIds, string pattern);
    }
}
