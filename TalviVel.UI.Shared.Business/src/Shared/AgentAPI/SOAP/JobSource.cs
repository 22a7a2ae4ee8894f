namespace TalviVel.Shared.AgentAPI.SOAP
{
    /// <summary>
    /// One data source of a job, with what it includes and excludes.
    /// </summary>
    public class JobSource
    {
        public DataSourceType type;
        public JobCredential[] credentials;
        public JobParameter[] parameters;
        public JobSelection[] include;
        public JobSelection[] exclude;
        public vCenterVMsAppAwareSettings VCenterVMsAppAwareSettings;

        public JobSource()
        {
        }

        public JobSource(DataSourceType type)
        {
            this.type = type;
        }
    }

    /// <summary>
    /// A user name and password the agent uses to reach a source.
    /// </summary>
    public class JobCredential
    {
        public string username;
        public string password;
    }

    /// <summary>
    /// A named job or source parameter; the value is text.
    /// </summary>
    public class JobParameter
    {
        public string name;
        public string value;
    }

    /// <summary>
    /// One include or exclude selection of a source.
    /// </summary>
    public class JobSelection
    {
        public string startLocation;
    }
}
