using System;

namespace TalviVel.UI.Shared.Business.Vaults
{
    public class VaultCollectionBusinessException : BusinessException<VaultCollectionBusinessException.ReasonType>
    {
        public enum ReasonType
        {
            /// <summary>
            /// The agent's vault list could not be loaded.
            /// </summary>
            LoadVaultListFailed
        }

        public VaultCollectionBusinessException(ReasonType reason, Exception innerException)
            : base(reason, innerException)
        {
        }
    }
}
