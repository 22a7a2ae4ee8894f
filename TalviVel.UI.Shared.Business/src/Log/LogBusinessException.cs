using System;

namespace TalviVel.UI.Shared.Business.Log
{
    public class LogBusinessException : BusinessException<LogBusinessException.ReasonType>
    {
        public enum ReasonType
        {
            /// <summary>
            /// The agent could not give the log page.
            /// </summary>
            FailedToLoadLog
        }

        public LogBusinessException(ReasonType reason, Exception innerException)
            : base(reason, innerException)
        {
        }
    }
}
