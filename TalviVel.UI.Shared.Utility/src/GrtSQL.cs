/*
 * Gives Base3PartyApp the executable name, display title and registry key list of the SQL granular
 * restore tool.
 */
namespace TalviVel.UI.Shared.Utility
{
    /// <summary>Represents the granular restore tool for SQL backups.</summary>
    public class GrtSQL : Base3PartyApp
    {
        protected override string path => "GrtSQL.exe";

        public override string Title => "Granular Restore for SQL";

        /// <summary>
        /// Comma-separated: the 32-bit Wow6432Node path first, then the native path.
        /// </summary>
        protected override string regKeys =>
            @"SOFTWARE\Wow6432Node\TalviVel\GranularRestore\SQL,SOFTWARE\TalviVel\GranularRestore\SQL";
    }
}
