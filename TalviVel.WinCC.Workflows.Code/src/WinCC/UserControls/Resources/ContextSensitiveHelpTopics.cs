/*
 * Gives the help topic text stored under the name Index, read through a ResourceManager for this
 * type that is built on first use and kept.
 */
using System.Resources;

namespace TalviVel.WinCC.UserControls.Resources
{
    /// <summary>
    /// Help topic numbers of the wizard pages.
    /// </summary>
    public class ContextSensitiveHelpTopics
    {
        private static ResourceManager resourceManager;

        public static ResourceManager ResourceManager
        {
            get
            {
                if (resourceManager == null)
                {
                    resourceManager = new ResourceManager(typeof(ContextSensitiveHelpTopics));
                }
                return resourceManager;
            }
        }

        public static string Index
        {
            // GetString gives null when the resources hold no Index entry, and HelpIdConverter
            // turns null into 0.
            get { return ResourceManager.GetString("Index"); }
        }
    }
}
