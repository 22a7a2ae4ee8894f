using System;
using System.Linq;
using TalviVel.Shared.AgentAPI.SOAP;

namespace TalviVel.UI.Shared.Business.Vaults
{
    /// <summary>
    /// What a vault supports, as its agent reports it.
    /// </summary>
    [Serializable]
    public class VaultFeatures : BusinessObject
    {
        private readonly VaultFeature[] features;

        internal VaultFeatures(VaultFeature[] features)
        {
            this.features = features ?? new VaultFeature[0];
        }

        /// <summary>
        /// False when the vault doesn't report the feature.
        /// </summary>
        public bool SupportRandomRestore
        {
            get { return GetBoolean(TalviVel.Utility.Constants.VaultFeatures.SUPPORT_RANDOM_RESTORE); }
        }

        private bool GetBoolean(string name)
        {
            var feature = features.FirstOrDefault(f => string.Equals(f.name, name, StringComparison.OrdinalIgnoreCase));
            bool value;
            return feature != null && bool.TryParse(feature.value, out value) && value;
        }
    }
}
