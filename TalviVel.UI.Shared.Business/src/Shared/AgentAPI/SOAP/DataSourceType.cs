namespace TalviVel.Shared.AgentAPI.SOAP
{
    /// <summary>
    /// Kind of a job source.
    /// </summary>
    public enum DataSourceType
    {
        UNCDataSeource,
        vSphereDataSource
    }
}
