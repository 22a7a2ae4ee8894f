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
            : base(ToMethod(encryptionType), encryptionType)
        {
        }

        private static object ToMethod(string text)
        {
            var method = Parse(text, (TalviVel.Shared.Constants.EncryptionType)(-1));
            return Enum.IsDefined(typeof(TalviVel.Shared.Constants.EncryptionType), method) ? (object)method : null;
        }
    }
}
