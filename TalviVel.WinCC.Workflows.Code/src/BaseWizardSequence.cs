using System;
using System.Collections.ObjectModel;
using System.Linq;
using TalviVel.Shared.AgentAPI.SOAP;
using TalviVel.UI.Shared.Resources;

namespace TalviVel.WinCC.Workflows.Code
{
    /// <summary>
    /// The restore modes a wizard offers for its job, and why the mount modes may be unavailable.
    /// </summary>
    public class BaseWizardSequence
    {
        /// <summary>
        /// Modes that mount a safeset instead of restoring it; they need mount support.
        /// </summary>
        private static readonly WizardMode[] mountModes = { WizardMode.VSPHERE__FILE, WizardMode.EXCHANGE_VSS__MOUNT };

        private readonly WinCCWizardModel wizardModel;

        public BaseWizardSequence(WinCCWizardModel wizardModel)
        {
            if (wizardModel == null)
            {
                throw new ArgumentNullException("wizardModel");
            }
            this.wizardModel = wizardModel;
        }

        /// <summary>
        /// One item per mode of the model's plugin; the first, the default mode, is checked. Mount
        /// modes are enabled only when the job supports mounting.
        /// </summary>
        public ObservableCollection<RestoreModeItem> GetAvailableModes(WinCCWizardModel wizardModel)
        {
            var items = new ObservableCollection<RestoreModeItem>();
            foreach (var mode in GetPluginModes(wizardModel))
            {
                bool enabled = !mountModes.Contains(mode) || wizardModel.Job.SupportMount;
                items.Add(new RestoreModeItem(mode, SharedResource.ResourceManager.GetString("WizardMode_" + mode), items.Count == 0, enabled));
            }
            return items;
        }

        /// <summary>
        /// Set when the plugin has mount modes and the agent cannot mount.
        /// </summary>
        public string AgentWarningText
        {
            get
            {
                return HasMountModes && wizardModel.Job.MountCapabilityStatus != MountCapabilityStatus.Available
                    ? Messages.RestoreMode_AgentWarning : string.Empty;
            }
        }

        /// <summary>
        /// Set when the agent can mount but the job still can't, because the vault lacks random restore.
        /// </summary>
        public string VaultWarningText
        {
            get
            {
                return HasMountModes && wizardModel.Job.MountCapabilityStatus == MountCapabilityStatus.Available && !wizardModel.Job.SupportMount
                    ? Messages.RestoreMode_VaultWarning : string.Empty;
            }
        }

        private bool HasMountModes
        {
            get { return GetPluginModes(wizardModel).Any(mode => mountModes.Contains(mode)); }
        }

        private static WizardMode[] GetPluginModes(WinCCWizardModel wizardModel)
        {
            string prefix = wizardModel.Plugin + "__";
            return Enum.GetValues(typeof(WizardMode)).Cast<WizardMode>()
                .Where(mode => mode.ToString().StartsWith(prefix, StringComparison.Ordinal)).ToArray();
        }
    }
}
