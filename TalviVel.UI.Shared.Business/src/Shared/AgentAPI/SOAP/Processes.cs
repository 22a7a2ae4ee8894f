namespace TalviVel.Shared.AgentAPI.SOAP
{
    /// <summary>
    /// A process running on the agent.
    /// </summary>
    public class ProcessInfo
    {
        public int processId;
        public string jobId;
        /// <summary>The job name as the agent decorates it for a process.</summary>
        public string jobName;
        /// <summary>The command the process runs, as text.</summary>
        public string command;
        public bool stopPending;
    }

    /// <summary>
    /// Progress snapshot of a process.
    /// </summary>
    public class ProcessProgress
    {
        public bool isAlive;
        public string[] sharePathList;
        public string statusMessage;
        public string objectName;
        public bool localMount;
    }
}
