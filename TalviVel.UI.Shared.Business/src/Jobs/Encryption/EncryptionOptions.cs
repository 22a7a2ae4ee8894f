using System;
using TalviVel.Shared.AgentAPI.SOAP;
using TalviVel.UI.Shared.Business.Utils;
using Parameters = TalviVel.Utility.Constants.Parameters;

namespace TalviVel.UI.Shared.Business.Jobs.Encryption
{
    /// <summary>
    /// The encryption settings of a job that a restore needs.
    /// </summary>
    [Serializable]
    public class EncryptionOptions : BusinessObject
    {
        /// <summary>
        /// Reads the job-wide parameters; null for a new job.
        /// </summary>
        internal EncryptionOptions(JobParameter[] jobParameters)
        {
            PasswordHint = jobParameters.GetParameter(Parameters.ENCRYPTIONPASSWORDHINT);
        }

        /// <summary>
        /// The hint for the encryption password; null when the job has none.
        /// </summary>
        public string PasswordHint { get; private set; }
    }
}
