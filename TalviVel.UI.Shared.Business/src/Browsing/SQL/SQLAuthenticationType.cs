namespace TalviVel.UI.Shared.Business.Browsing.SQL
{
    /// <summary>
    /// How a login to SQL Server is checked: by Windows or by SQL Server.
    /// </summary>
    public enum SQLAuthenticationType
    {
        Windows,
        SqlServer
    }
}
