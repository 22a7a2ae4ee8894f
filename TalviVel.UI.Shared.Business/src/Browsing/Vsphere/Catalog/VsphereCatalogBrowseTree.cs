using System.Collections.Generic;
using TalviVel.Shared.AgentAPI.SOAP;
using TalviVel.UI.Shared.Business.Agents;
using TalviVel.UI.Shared.Business.Browsing.Catalog;
using TalviVel.UI.Shared.Business.Jobs;
using TalviVel.UI.Shared.Business.Jobs.Restore.VSphere;

namespace TalviVel.UI.Shared.Business.Browsing.Vsphere.Catalog
{
    /// <summary>
    /// The virtual machines of a vSphere job's safesets, opened as deep as the restore mode
    /// needs: machines only, machines and their disks, or down to files and folders.
    /// </summary>
    internal class VsphereCatalogBrowseTree : CatalogBrowseTree
    {
        private readonly VSphereRestoreMode restoreMode;

        internal VsphereCatalogBrowseTree(IAgentInternal agent, JobReference jobReference, IEnumerable<uint> safesetIds, VSphereRestoreMode restoreMode)
            : base(agent, jobReference, safesetIds)
        {
            this.restoreMode = restoreMode;
        }

        protected override bool IsContainer(CatalogEntry entry)
        {
            switch (restoreMode)
            {
                case VSphereRestoreMode.VirtualDiskFiles:
                    return entry.kind == CatalogEntryKind.VirtualMachine;
                case VSphereRestoreMode.FileFolders:
                    return entry.kind != CatalogEntryKind.File;
                default:
                    return false;
            }
        }
    }
}
