/*
 * Adds vSphere backup verification, catalog browsing by restore mode, and a single-VM mount check
 * to the job contract.
 */
using System.Collections.Generic;
using TalviVel.UI.Shared.Business.Browsing;
using TalviVel.UI.Shared.Business.Jobs.Restore.VSphere;

namespace TalviVel.UI.Shared.Business.Jobs
{
    /// <summary>
    /// A job that backs up vSphere virtual machines.
    /// </summary>
    public interface IVSphereJob : IJob
    {
        bool EnableBackupVerification { get; set; }

        /// <summary>
        /// The tree is built for the chosen restore mode.
        /// </summary>
        IBrowseTree GetVSphereCatalogBrowseTree(IEnumerable<uint> safesetIds, VSphereRestoreMode restoreMode);

        IBrowseTree GetVSphereCatalogBrowseTree(uint safesetId, VSphereRestoreMode restoreMode);

        bool SupportSingleVMMount();
    }
}
