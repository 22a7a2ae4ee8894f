namespace TalviVel.Shared.Constants
{
    /// <summary>
    /// How the console signs on to an agent directly; the single sign-on modes need https.
    /// </summary>
    public enum DirectConsoleMode
    {
        NotSupported,
        IdentityPassthrough,
        MaxSSO,
        SecureToken,
        LinkToken
    }
}
