using System;

namespace TalviVel.UI.Shared.Business.Processes
{
    public class ProcessBusinessException : BusinessException<ProcessBusinessException.ReasonType>
    {
        public enum ReasonType
        {
            /// <summary>
            /// The process is not (or no longer) on the agent.
            /// </summary>
            NotFound,

            /// <summary>
            /// The agent failed to load or change the process.
            /// </summary>
            OperationFailed
        }

        public ProcessBusinessException(ReasonType reason)
            : base(reason)
        {
        }

        public ProcessBusinessException(ReasonType reason, Exception innerException)
            : base(reason, innerException)
        {
        }
    }
}
