namespace TalviVel.Shared
{
    /// <summary>
    /// Status codes the backup agent reports with its failures.
    /// </summary>
    public class AgentStatusCodes
    {
        public enum Errors
        {
            /// <summary>
            /// A job of the same name but another id already exists locally.
            /// </summary>
            configFileExists = 1,

            /// <summary>
            /// The data sent or stored holds invalid values.
            /// </summary>
            badData,

            /// <summary>
            /// Internal failure while handling a job configuration.
            /// </summary>
            configInternal,

            /// <summary>
            /// The job configuration could not be loaded or saved.
            /// </summary>
            configLoadSaveFailed,

            /// <summary>
            /// The named object (vault, computer, job, process, log...) does not exist.
            /// </summary>
            objectNotFound,

            /// <summary>
            /// The agent does not support the operation.
            /// </summary>
            operationNotSupported,

            /// <summary>
            /// The process is still running.
            /// </summary>
            processActive,

            /// <summary>
            /// Any other failure.
            /// </summary>
            internalError
        }
    }
}
