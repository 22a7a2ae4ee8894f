using System;
using TalviVel.Shared.AgentAPI.SOAP;

namespace TalviVel.UI.Shared.Business.Common
{
    /// <summary>
    /// A login the agent uses to reach a job's data.
    /// </summary>
    [Serializable]
    public abstract class Credentials : BusinessObject
    {
        public string Username { get; set; }

        public string Password { get; set; }

        public string Domain { get; set; }

        internal JobCredential ToSoapObject()
        {
            return new JobCredential { username = Username, password = Password, domain = Domain };
        }
    }
}
