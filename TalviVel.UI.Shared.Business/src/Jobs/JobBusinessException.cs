using System;

namespace TalviVel.UI.Shared.Business.Jobs
{
    /// <summary>
    /// A job that cannot be saved as it is.
    /// </summary>
    [Serializable]
    public class JobBusinessException : BusinessException<JobBusinessException.ReasonType>
    {
        public enum ReasonType
        {
            CredentialsMissing,
            UncJobCannotSpanMultipleServers
        }

        public JobBusinessException(ReasonType reason)
            : base(reason, null)
        {
        }
    }
}
