using System;

namespace TalviVel.UI.Shared.Business.Jobs.Encryption
{
    /// <summary>
    /// Encryption method as the agent names it (the members of
    /// <see cref="TalviVel.Shared.Constants.EncryptionType"/>).
    /// </summary>
    [Serializable]
    public class EncryptionType : EnumeratedType
    {
        public EncryptionType(string encryptionType)
            : base(ParseMember<TalviVel.Shared.Constants.EncryptionType>(encryptionType), encryptionType)
        {
        }
    }
}
