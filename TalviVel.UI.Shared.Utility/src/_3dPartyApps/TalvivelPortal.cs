/*
 * Describes the portal as a third-party app with a path value, an empty title and two registry key
 * paths.
 */
namespace TalviVel.UI.Shared.Utility._3dPartyApps
{
    /// <summary>Represents the Talvivel Portal application.</summary>
    public class TalvivelPortal : Base3PartyApp
    {
        protected override string path => "PortalLoginPage";

        public override string Title => string.Empty;

        /// <summary>
        /// The comma-separated list puts the 32-bit registry view first, then the native one.
        /// </summary>
        protected override string regKeys =>
            @"SOFTWARE\Wow6432Node\TalviVel\InfoStage\Portal,SOFTWARE\TalviVel\InfoStage\Portal";
    }
}
