namespace TalviVel.UI.Shared.Business.Jobs.Restore
{
    /// <summary>
    /// Where safesets are read from.
    /// </summary>
    public enum SafesetLocationType
    {
        VAULT,
        LOCAL
    }

    /// <summary>
    /// A place safesets are read from: the vault, or a local path.
    /// </summary>
    public class SafesetLocation : BusinessObject
    {
        public SafesetLocation(SafesetLocationType locationType, string internalName)
        {
            LocationType = locationType;
            InternalName = internalName;
        }

        public SafesetLocation(SafesetLocationType locationType)
            : this(locationType, null)
        {
        }

        public SafesetLocationType LocationType { get; private set; }

        /// <summary>
        /// The vault's reference or the local path.
        /// </summary>
        public string InternalName { get; set; }

        /// <summary>
        /// The text the location is shown with.
        /// </summary>
        public override string ToString()
        {
            return EnumTextProvider.GetText(typeof(SafesetLocationType), (int)LocationType);
        }
    }
}
