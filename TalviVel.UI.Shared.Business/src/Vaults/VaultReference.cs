/*
 * VaultReference identifies a vault by its Guid alone. Equality, hashing and text all come from
 * that Guid, so references built from the same Guid are interchangeable as dictionary keys.
 */
using System;

namespace TalviVel.UI.Shared.Business.Vaults
{
    /// <summary>
    /// Identifies a vault registration of an agent.
    /// </summary>
    [Serializable]
    public class VaultReference : BusinessObject
    {
        private readonly Guid vaultComputerId;

        public VaultReference(Guid vaultComputerId)
        {
            this.vaultComputerId = vaultComputerId;
        }

        public Guid VaultComputerId
        {
            get { return this.vaultComputerId; }
        }

        public override bool Equals(object obj)
        {
            VaultReference other = obj as VaultReference;
            // A null or non-VaultReference object is never equal.
            return other != null && other.vaultComputerId == this.vaultComputerId;
        }

        public override int GetHashCode()
        {
            return this.vaultComputerId.GetHashCode();
        }

        public override string ToString()
        {
            // This gives the Guid's default hyphenated text.
            return this.vaultComputerId.ToString();
        }
    }
}
