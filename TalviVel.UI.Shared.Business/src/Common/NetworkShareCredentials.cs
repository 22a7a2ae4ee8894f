/*
 * Copies the user name and password from an agent's job credential into the shared Credentials
 * properties, and refuses a null credential.
 */
using System;
using TalviVel.Shared.AgentAPI.SOAP;

namespace TalviVel.UI.Shared.Business.Common
{
    /// <summary>
    /// The login of a network share.
    /// </summary>
    [Serializable]
    public class NetworkShareCredentials : Credentials
    {
        public NetworkShareCredentials(JobCredential credential)
        {
            if (credential == null)
            {
                throw new ArgumentNullException("credential");
            }

            Username = credential.username;
            Password = credential.password;
        }
    }
}
