using System.Collections.Generic;
using TalviVel.Shared.AgentAPI.SOAP;
using TalviVel.UI.Shared.Business.Browsing;
using TalviVel.UI.Shared.Business.Jobs.Encryption;
using TalviVel.UI.Shared.Business.Jobs.Log;
using TalviVel.UI.Shared.Business.Jobs.Restore;
using TalviVel.UI.Shared.Business.Processes;
using TalviVel.UI.Shared.Business.Vaults;

namespace TalviVel.UI.Shared.Business.Jobs
{
    /// <summary>
    /// A backup job of an agent.
    /// </summary>
    public interface IJob
    {
        string Name { get; set; }

        JobReference JobReference { get; }

        VaultReference VaultReference { get; }

        /// <summary>
        /// True when the agent and the vault can mount this job's safesets.
        /// </summary>
        bool SupportMount { get; }

        /// <summary>
        /// Whether the agent can mount this job's data.
        /// </summary>
        MountCapabilityStatus MountCapabilityStatus { get; }

        LogOptions LogOptions { get; }

        EncryptionOptions EncryptionOptions { get; }

        AbstractRestoreOptions GetDefaultRestoreOptions();

        BackupOptions GetDefaultBackupOptions();

        IBrowseTree GetCatalogBrowseTree(IEnumerable<uint> safesetIds, PropertyBag propertyBag = null);

        IBrowseTree GetCatalogBrowseTree(uint safesetId, PropertyBag propertyBag = null);

        ICatalogSearcher GetCatalogSearcher(IEnumerable<uint> safesetIds);

        /// <summary>
        /// The job's safesets on its vault.
        /// </summary>
        IEnumerable<Safeset> LoadSafesets();

        /// <summary>
        /// Starts downloading the safesets' catalogs from the vault; returns the agent's process id.
        /// </summary>
        int DownloadCatalogFromVault(uint[] safesetIds, string password);

        Progress LoadProcessProgress(int processId);

        /// <summary>
        /// Validates the job and writes it to the agent.
        /// </summary>
        void Save();
    }
}
