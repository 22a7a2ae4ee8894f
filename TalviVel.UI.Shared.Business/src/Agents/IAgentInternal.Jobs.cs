/*
 * Adds the job, safeset and catalog calls to IAgentInternal. They are keyed by plain vault and job
 * id strings and safeset id arrays, and they use the agent API's own types.
 */
using TalviVel.Shared.AgentAPI.SOAP;

namespace TalviVel.UI.Shared.Business.Agents
{
    /// <summary>
    /// What jobs, their catalogs and searches ask of the agent.
    /// </summary>
    public partial interface IAgentInternal
    {
        MountCapabilityStatus GetMountCapabilityStatus(MountType mountType);

        string GetFileSystemSeparator();

        void SaveJob(JobConfig jobConfig);

        SafesetInfo[] LoadSafesets(string vaultId, string jobId);

        /// <summary>
        /// The int result comes from the agent, and AbstractAgent passes it on without reading it.
        /// </summary>
        int DownloadCatalogFromVault(string vaultId, string jobId, uint[] safesetIds, string password);

        CatalogEntry[] BrowseCatalog(string jobId, uint[] safesetIds, string parentPath);

        CatalogEntry[] SearchCatalog(string jobId, string jobType, uint[] safesetIds, string pattern);
    }
}
