using System;

namespace TalviVel.Shared
{
    /// <summary>
    /// A failure reported by the backup agent, with its status code.
    /// </summary>
    public class BamsException : Exception
    {
        private readonly AgentStatusCodes.Errors errorCode;

        public BamsException(AgentStatusCodes.Errors errorCode, string message, Exception innerException = null)
            : base(message, innerException)
        {
            this.errorCode = errorCode;
        }

        public AgentStatusCodes.Errors ErrorCode
        {
            get { return this.errorCode; }
        }

        /// <summary>
        /// The innermost agent failure in the chain of inner exceptions (this one when there is no
        /// other).
        /// </summary>
        public BamsException RootCause
        {
            get
            {
                BamsException root = this;
                for (Exception e = InnerException; e != null; e = e.InnerException)
                {
                    if (e is BamsException bams)
                    {
                        root = bams;
                    }
                }
                return root;
            }
        }
    }
}
