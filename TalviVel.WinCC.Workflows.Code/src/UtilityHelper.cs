/*
 * Static helpers for agent configuration screens. One builds the agent's management console URI,
 * choosing https or http from the direct console mode text. The other maps a credential failure
 * reason to a message resource.
 */
using System;
using System.Security;
using TalviVel.Shared.Constants;
using TalviVel.UI.Shared.Business.Agents.Configuration;
using TalviVel.UI.Shared.I18NBridge;
using TalviVel.UI.Shared.Resources;
using TalviVel.UI.Shared.Utility;

namespace TalviVel.WinCC.Workflows.Code
{
    public class UtilityHelper
    {
        /// <summary>
        /// Builds the management console URI
        /// </summary>
        /// <param name="agentAddress">the agent address</param>
        /// <param name="agentPort">the port </param>
        /// <param name="directConsoleMode">Direct Console Mode SSO</param>
        public static Uri BuildAgentUri(string agentAddress, int agentPort, string directConsoleMode)
        {
            UriBuilder uriInfo;
            
            // The scheme depends only on the mode; the address and port are used as given.
            if (GetUseSSL(directConsoleMode))
            {
                uriInfo = new UriBuilder("https", agentAddress, agentPort);
            }
            else
            {
                uriInfo = new UriBuilder("http", agentAddress, agentPort);
            }
            return uriInfo.Uri;
        }
        public static string GetMessageByPluginOptionsBusinessException(PluginOptionsBusinessException.ReasonType reason)
        {
            string key;
            // Five reasons have their own message; any other reason value falls through to the
            // general failure message.
            switch (reason)
            {
                case PluginOptionsBusinessException.ReasonType.CompatibilityConsumerUnsupported:
                    key = Messages.CredentialConsumerUnsupported;
                    break;

                case PluginOptionsBusinessException.ReasonType.CompatibilityMethodUnsupported:
                    key = Messages.CredentialMethodUnsupported;
                    break;

                case PluginOptionsBusinessException.ReasonType.PermissionDenied:
                    key = Messages.CredentialInsufficientPermission;
                    break;

                case PluginOptionsBusinessException.ReasonType.InvalidArgument:
                    key = Messages.CredentialInvalid;
                    break;

                case PluginOptionsBusinessException.ReasonType.CommunicationFault:
                    key = Messages.CredentialConnectionFailure;
                    break;

                default:
                    key = Messages.CredentialGeneralFailure;
                    break;
            }

            return key;
        }
        private static bool GetUseSSL(string directConsoleMode)
        {
            // DirectConsoleMode.NotSupported is passed as the fallback value; it is not among the
            // modes checked below, so it yields false.
            DirectConsoleMode mode = TalviVel.Utility.Constants.Parse<DirectConsoleMode>(directConsoleMode, DirectConsoleMode.NotSupported);

            // Four modes, for example SecureToken, select SSL; any other mode returns false, and
            // BuildAgentUri then uses http.
            if (mode == DirectConsoleMode.IdentityPassthrough ||
                mode == DirectConsoleMode.MaxSSO ||
                mode == DirectConsoleMode.SecureToken ||
                mode == DirectConsoleMode.LinkToken
                )
            {
                return true;
            }

            return false;
        }
    }
}
