namespace TalviVel.Shared.Constants
{
    /// <summary>
    /// Encryption methods as the agent names them.
    /// </summary>
    public enum EncryptionType
    {
        Unknown,
        None,
        DES,
        TripleDES,
        Blowfish,
        AES128,
        AES256
    }
}
