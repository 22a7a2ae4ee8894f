/*
 * A CatalogBrowseTree for network-share jobs that adds nothing of its own: it keeps the base rule
 * that every entry other than a file is a container.
 */
using System.Collections.Generic;
using TalviVel.UI.Shared.Business.Agents;
using TalviVel.UI.Shared.Business.Browsing.Catalog;
using TalviVel.UI.Shared.Business.Jobs;

namespace TalviVel.UI.Shared.Business.Browsing.FileSystem.Catalog
{
    /// <summary>
    /// The folders and files of a network-share job's safesets.
    /// </summary>
    internal class UncFileSystemCatalogBrowseTree : CatalogBrowseTree
    {
        internal UncFileSystemCatalogBrowseTree(IAgentInternal agent, JobReference jobReference, IEnumerable<uint> safesetIds)
            : base(agent, jobReference, safesetIds)
        {
        }
    }
}
