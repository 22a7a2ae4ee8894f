/*
 * Lists the reasons a plugin's options can be refused, used as the reason type of a
 * BusinessException.
 */
namespace TalviVel.UI.Shared.Business.Agents.Configuration
{
    /// <summary>
    /// A plugin's options, such as its credentials, were refused.
    /// </summary>
    public class PluginOptionsBusinessException : BusinessException<PluginOptionsBusinessException.ReasonType>
    {
        public enum ReasonType
        {
            GeneralFailure,
            CompatibilityConsumerUnsupported,
            CompatibilityMethodUnsupported,
            PermissionDenied,
            InvalidArgument,
            CommunicationFault
        }

        /// <summary>
        /// Only a reason is taken here; this exception has no constructor for an inner exception.
        /// </summary>
        public PluginOptionsBusinessException(ReasonType reason)
            : base(reason)
        {
        }
    }
}
