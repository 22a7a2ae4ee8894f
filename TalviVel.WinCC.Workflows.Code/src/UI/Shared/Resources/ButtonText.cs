/*
 * Reads the wizard's button captions from the resources embedded with this class. One
 * ResourceManager is created on first use, and each caption is looked up under its property's
 * name.
 */
using System.Resources;

namespace TalviVel.UI.Shared.Resources
{
    /// <summary>
    /// Button captions of the wizard pages.
    /// </summary>
    public class ButtonText
    {
        private static ResourceManager resourceManager;

        public static ResourceManager ResourceManager
        {
            get
            {
                // Null until first read; the type key loads the resource set named after
                // ButtonText's full name.
                if (resourceManager == null)
                {
                    resourceManager = new ResourceManager(typeof(ButtonText));
                }
                return resourceManager;
            }
        }

        public static string RestoreWizard_UnshareButtonText
        {
            // GetString uses the current UI culture and returns null when the key is missing.
            get { return ResourceManager.GetString("RestoreWizard_UnshareButtonText"); }
        }

        public static string RestoreWizard_TerminateProcessButtonText
        {
            get { return ResourceManager.GetString("RestoreWizard_TerminateProcessButtonText"); }
        }

        public static string RestoreWizard_DeleteEntryButtonText
        {
            get { return ResourceManager.GetString("RestoreWizard_DeleteEntryButtonText"); }
        }
    }
}
