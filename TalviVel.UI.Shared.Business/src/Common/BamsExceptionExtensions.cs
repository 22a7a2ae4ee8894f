using TalviVel.Shared;

namespace TalviVel.UI.Shared.Business.Common
{
    public static class BamsExceptionExtensions
    {
        /// <summary>
        /// The localized text of the root cause's status code.
        /// </summary>
        public static string ToLocalizedString(this BamsException exception)
        {
            return EnumTextProvider.GetText(typeof(AgentStatusCodes.Errors), (int)exception.RootCause.ErrorCode);
        }
    }
}
