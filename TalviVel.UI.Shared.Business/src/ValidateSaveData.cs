using System.Linq;

namespace TalviVel.UI.Shared.Business
{
    /// <summary>
    /// Checks of values the user enters before they are saved.
    /// </summary>
    public static class ValidateSaveData
    {
        /// <summary>
        /// The mount timeout in minutes.
        /// </summary>
        public static readonly Range<int> MountTimeoutRange = new Range<int>(1, 1440);

        /// <summary>
        /// True when the text holds a character that is neither a letter nor a digit; null or
        /// empty text holds none.
        /// </summary>
        public static bool ContainsNonAlphaNumeric(string value)
        {
            return value != null && value.Any(c => !char.IsLetterOrDigit(c));
        }

        /// <summary>
        /// True for a whole number of minutes within <see cref="MountTimeoutRange"/>.
        /// </summary>
        public static bool ValidateMountTimeout(string value)
        {
            int minutes;
            return int.TryParse(value, out minutes) && MountTimeoutRange.ContainsValue(minutes);
        }
    }
}
