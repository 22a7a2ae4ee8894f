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
        public string Username { get; protected set; }

        public string Password { get; protected set; }

        internal JobCredential ToSoapObject()
        {
            return new JobCredential { username = Username, password = Password };
        }
    }
}
