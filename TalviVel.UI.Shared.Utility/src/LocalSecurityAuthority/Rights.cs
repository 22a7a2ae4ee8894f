namespace TalviVel.UI.Shared.Utility.LocalSecurityAuthority
{
    /// <summary>
    /// The account (logon) rights of the local security policy. Each name is the LSA
    /// constant, since rights are matched by name.
    /// </summary>
    public enum Rights
    {
        SeBatchLogonRight,
        SeDenyBatchLogonRight,
        SeDenyInteractiveLogonRight,
        SeDenyNetworkLogonRight,
        SeDenyRemoteInteractiveLogonRight,
        SeDenyServiceLogonRight,
        SeInteractiveLogonRight,
        SeNetworkLogonRight,
        SeRemoteInteractiveLogonRight,
        SeServiceLogonRight,
    }
}
