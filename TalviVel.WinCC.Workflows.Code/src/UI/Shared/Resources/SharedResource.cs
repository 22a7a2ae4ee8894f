/*
 * Reads the texts and the warning icon shared by the wizard pages from resources embedded with
 * this class. One ResourceManager is created on first use, and each property looks up its own
 * name.
 */
using System.Resources;
using System.Drawing;
using System.IO;

namespace TalviVel.UI.Shared.Resources
{
    /// <summary>
    /// Texts and images shared by the wizard pages; a restore mode text is "name#description".
    /// </summary>
    public class SharedResource
    {
        private static ResourceManager resourceManager;

        /// <summary>
        /// BaseWizardSequence reads restore mode texts through this manager, with keys built as
        /// "WizardMode_" plus the mode name, for example WizardMode_VSPHERE__FILE.
        /// </summary>
        public static ResourceManager ResourceManager
        {
            get
            {
                if (resourceManager == null)
                {
                    resourceManager = new ResourceManager(typeof(SharedResource));
                }
                return resourceManager;
            }
        }

        public static string RestoreSummary_ShareVM
        {
            get { return ResourceManager.GetString("RestoreSummary_ShareVM"); }
        }

        public static string RestoreSummary_ShareVMDK
        {
            get { return ResourceManager.GetString("RestoreSummary_ShareVMDK"); }
        }

        public static string NotSupportedPluginForRestore
        {
            get { return ResourceManager.GetString("NotSupportedPluginForRestore"); }
        }

        public static string RestoreSummary_ShareTitle
        {
            get { return ResourceManager.GetString("RestoreSummary_ShareTitle"); }
        }

        public static string RestoreSummary_RestoreTitle
        {
            get { return ResourceManager.GetString("RestoreSummary_RestoreTitle"); }
        }

        /// <summary>
        /// Blank placeholder icon.
        /// </summary>
        public static Icon Warning16x16
        {
            // Each read builds a new Icon that the caller owns. A missing resource gives null, and
            // the MemoryStream constructor then throws.
            get { return new Icon(new MemoryStream((byte[])ResourceManager.GetObject("Warning16x16"))); }
        }
    }
}
