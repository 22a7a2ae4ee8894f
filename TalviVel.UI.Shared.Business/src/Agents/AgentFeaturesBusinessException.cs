using System;

namespace TalviVel.UI.Shared.Business.Agents
{
    public class AgentFeaturesBusinessException : BusinessException<AgentFeaturesBusinessException.ReasonType>
    {
        public enum ReasonType
        {
            /// <summary>
            /// The agent gave no encryption methods.
            /// </summary>
            EncryptionMethodsNotLoaded,

            /// <summary>
            /// The agent gave no compression levels.
            /// </summary>
            CompressionLevelsNotLoaded,

            /// <summary>
            /// The agent failed to answer a feature query.
            /// </summary>
            CannotLoadTheFeatureFromAgent,

            /// <summary>
            /// The agent's answer to a feature query could not be read.
            /// </summary>
            CannotLoadTheFeature
        }

        public AgentFeaturesBusinessException(ReasonType reason)
            : base(reason)
        {
        }

        public AgentFeaturesBusinessException(ReasonType reason, Exception innerException)
            : base(reason, innerException)
        {
        }
    }
}
