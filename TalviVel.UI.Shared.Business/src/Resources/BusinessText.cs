using System.Globalization;
using System.Resources;

namespace TalviVel.UI.Shared.Resources
{
    /// <summary>
    /// Accessor of the business layer's texts (BusinessText.resx).
    /// </summary>
    public static class BusinessText
    {
        private static readonly ResourceManager resourceManager =
            new ResourceManager("TalviVel.UI.Shared.Resources.BusinessText", typeof(BusinessText).Assembly);

        /// <summary>
        /// The text of the given name in the current UI culture; null where none is written.
        /// </summary>
        public static string GetString(string name)
        {
            return resourceManager.GetString(name, CultureInfo.CurrentUICulture);
        }
    }
}
