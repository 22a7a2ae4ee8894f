using System.Collections.Generic;

namespace TalviVel.UI.Shared.Business.Browsing
{
    /// <summary>
    /// Finds items by name in the catalogs of a job's safesets.
    /// </summary>
    public interface ICatalogSearcher
    {
        /// <summary>
        /// The catalog items whose name matches the pattern ("*" and "?" wildcards, any case).
        /// </summary>
        IEnumerable<ICatalogNode> Search(string pattern);
    }
}
