/*
 * Exposes the message texts of the wizard pages as static properties. Each property looks up the
 * resource whose key equals its own name, through one ResourceManager created on first use.
 * Lookups use the thread's current UI culture at read time, and no text is cached per property.
 * The texts cover shares, the DDT and granular restore tools, encryption passwords, credential
 * checks and restore-mode warnings.
 */
using System.Resources;

namespace TalviVel.UI.Shared.Resources
{
    /// <summary>
    /// Message texts of the wizard pages.
    /// </summary>
    public class Messages
    {
        private static ResourceManager resourceManager;

        public static ResourceManager ResourceManager
        {
            get
            {
                // Null until first read; the type key loads the resource set named after Messages'
                // full name from this assembly.
                if (resourceManager == null)
                {
                    resourceManager = new ResourceManager(typeof(Messages));
                }
                return resourceManager;
            }
        }

        public static string Default_UsernamePassword
        {
            // Every getter here calls GetString, which returns null rather than throwing when a
            // key is missing from the resources.
            get { return ResourceManager.GetString("Default_UsernamePassword"); }
        }

        /// <summary>
        /// The share texts report the outcome of creating a share, plus the unavailable case with
        /// and without a status.
        /// </summary>
        public static string ShareCreated
        {
            get { return ResourceManager.GetString("ShareCreated"); }
        }

        public static string FailedToCreateShare
        {
            get { return ResourceManager.GetString("FailedToCreateShare"); }
        }

        public static string ShareNotAvailable_NoStatus
        {
            get { return ResourceManager.GetString("ShareNotAvailable_NoStatus"); }
        }

        public static string ShareNotAvailable
        {
            get { return ResourceManager.GetString("ShareNotAvailable"); }
        }

        public static string SharePathLabel
        {
            get { return ResourceManager.GetString("SharePathLabel"); }
        }

        public static string ShareOriginalPathLabel
        {
            get { return ResourceManager.GetString("ShareOriginalPathLabel"); }
        }

        /// <summary>
        /// The installed and not-installed texts are separate keys, so the caller picks one after
        /// checking the tool itself.
        /// </summary>
        public static string DDTToolInstalled
        {
            get { return ResourceManager.GetString("DDTToolInstalled"); }
        }

        public static string DDTToolNotInstalled
        {
            get { return ResourceManager.GetString("DDTToolNotInstalled"); }
        }

        public static string LaunchWindowsExplorer
        {
            get { return ResourceManager.GetString("LaunchWindowsExplorer"); }
        }

        public static string ui_NextSteps
        {
            get { return ResourceManager.GetString("ui_NextSteps"); }
        }

        public static string GRTLaunch
        {
            get { return ResourceManager.GetString("GRTLaunch"); }
        }

        public static string GRTNotInstalled
        {
            get { return ResourceManager.GetString("GRTNotInstalled"); }
        }

        /// <summary>
        /// The step texts are separate keys: Step1 to Step3 carry the SQL prefix and StepFinal does
        /// not, so the caller chooses and orders them.
        /// </summary>
        public static string ui_SQL_GR_Restore_Step1
        {
            get { return ResourceManager.GetString("ui_SQL_GR_Restore_Step1"); }
        }

        public static string ui_SQL_GR_Restore_Step2
        {
            get { return ResourceManager.GetString("ui_SQL_GR_Restore_Step2"); }
        }

        public static string ui_SQL_GR_Restore_Step3
        {
            get { return ResourceManager.GetString("ui_SQL_GR_Restore_Step3"); }
        }

        public static string ui_GR_Restore_StepFinal
        {
            get { return ResourceManager.GetString("ui_GR_Restore_StepFinal"); }
        }

        public static string Exchange
        {
            get { return ResourceManager.GetString("Exchange"); }
        }

        public static string SQL
        {
            get { return ResourceManager.GetString("SQL"); }
        }

        public static string DDTWarning
        {
            get { return ResourceManager.GetString("DDTWarning"); }
        }

        public static string GRTWarning
        {
            get { return ResourceManager.GetString("GRTWarning"); }
        }

        public static string EncryptionInfoTextPasswordRequired
        {
            get { return ResourceManager.GetString("EncryptionInfoTextPasswordRequired"); }
        }

        public static string EncryptionInfoTextNoPasswordRequired
        {
            get { return ResourceManager.GetString("EncryptionInfoTextNoPasswordRequired"); }
        }

        /// <summary>
        /// The six credential texts below are one per failure kind; the caller chooses which to
        /// show.
        /// </summary>
        public static string CredentialConsumerUnsupported
        {
            get { return ResourceManager.GetString("CredentialConsumerUnsupported"); }
        }

        public static string CredentialMethodUnsupported
        {
            get { return ResourceManager.GetString("CredentialMethodUnsupported"); }
        }

        public static string CredentialInsufficientPermission
        {
            get { return ResourceManager.GetString("CredentialInsufficientPermission"); }
        }

        public static string CredentialInvalid
        {
            get { return ResourceManager.GetString("CredentialInvalid"); }
        }

        public static string CredentialConnectionFailure
        {
            get { return ResourceManager.GetString("CredentialConnectionFailure"); }
        }

        public static string CredentialGeneralFailure
        {
            get { return ResourceManager.GetString("CredentialGeneralFailure"); }
        }

        /// <summary>
        /// BaseWizardSequence.AgentWarningText reads this when the plugin has mount modes and the
        /// job's MountCapabilityStatus is not Available.
        /// </summary>
        public static string RestoreMode_AgentWarning
        {
            get { return ResourceManager.GetString("RestoreMode_AgentWarning"); }
        }

        /// <summary>
        /// BaseWizardSequence.VaultWarningText reads this when the agent can mount but the job's
        /// SupportMount is false.
        /// </summary>
        public static string RestoreMode_VaultWarning
        {
            get { return ResourceManager.GetString("RestoreMode_VaultWarning"); }
        }
    }
}
