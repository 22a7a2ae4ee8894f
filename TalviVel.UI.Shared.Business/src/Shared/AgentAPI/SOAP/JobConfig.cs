namespace TalviVel.Shared.AgentAPI.SOAP
{
    /// <summary>
    /// A job's configuration as the agent stores and returns it.
    /// </summary>
    public class JobConfig
    {
        public string id;
        public string name;
        /// <summary>
        /// The agent's job type text (see <see cref="JobTypeName"/>).
        /// </summary>
        public string Type;
        /// <summary>
        /// The vault computer id of the vault the job backs up to.
        /// </summary>
        public string vaultId;
        public JobSource[] sources;
        public JobProcessing processing;
        /// <summary>
        /// Job-wide parameters, such as the encryption password hint.
        /// </summary>
        public JobParameter[] parameters;
        public bool verifyBackupEnabled;
        /// <summary>
        /// False leaves <see cref="verifyBackupEnabled"/> out of the message.
        /// </summary>
        public bool verifyBackupEnabledSpecified;
    }

    /// <summary>
    /// How a job's data is processed: compression, retention and the quick file scan.
    /// </summary>
    public class JobProcessing
    {
        public string compression;
        public string retention;
        public bool quickFileScan;
    }
}
