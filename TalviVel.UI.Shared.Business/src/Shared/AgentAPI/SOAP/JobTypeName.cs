namespace TalviVel.Shared.AgentAPI.SOAP
{
    /// <summary>
    /// Job type texts written into <see cref="JobConfig.Type"/>: the agent's names of the job types.
    /// </summary>
    public static class JobTypeName
    {
        public const string UNCJob = "UNC";
        public const string VMwareESXJob = "vSphere";
    }
}
