/*
 * Gives Base3PartyApp the executable name, display title and registry key list of the Exchange
 * granular restore tool.
 */
namespace TalviVel.UI.Shared.Utility
{
    /// <summary>Represents the granular restore tool for Exchange backups.</summary>
    public class GrtExchange : Base3PartyApp
    {
        protected override string path => "GrtExchange.exe";

        public override string Title => "Granular Restore for Exchange";

        /// <summary>
        /// Two paths separated by a comma: the 32-bit Wow6432Node path first, then the native one.
        /// </summary>
        protected override string regKeys =>
            @"SOFTWARE\Wow6432Node\TalviVel\GranularRestore\Exchange,SOFTWARE\TalviVel\GranularRestore\Exchange";
    }
}
