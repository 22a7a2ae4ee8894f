/*
 * Gives Base3PartyApp the executable name, display title and registry key list of the vSphere
 * granular restore tool.
 */
namespace TalviVel.UI.Shared.Utility
{
    /// <summary>Represents the granular restore tool for vSphere backups.</summary>
    public class GrtVSphere : Base3PartyApp
    {
        protected override string path => "GrtVSphere.exe";

        public override string Title => "Granular Restore for vSphere";

        /// <summary>
        /// Comma-separated: the 32-bit Wow6432Node path first, then the native path.
        /// </summary>
        protected override string regKeys =>
            @"SOFTWARE\Wow6432Node\TalviVel\GranularRestore\VSphere,SOFTWARE\TalviVel\GranularRestore\VSphere";
    }
}
