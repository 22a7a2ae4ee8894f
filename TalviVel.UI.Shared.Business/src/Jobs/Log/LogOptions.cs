using System;
using System.Collections.Generic;

namespace TalviVel.UI.Shared.Business.Jobs.Log
{
    /// <summary>
    /// The log settings a job offers.
    /// </summary>
    [Serializable]
    public class LogOptions : BusinessObject
    {
        /// <summary>
        /// Every level when the agent exposes log options, otherwise the summary only.
        /// </summary>
        internal LogOptions(bool agentExposesLogOptions)
        {
            AllowableDetailLevels = agentExposesLogOptions ? (IEnumerable<LogDetailLevel>)LogDetailLevel.All : new[] { LogDetailLevel.Summary };
        }

        public IEnumerable<LogDetailLevel> AllowableDetailLevels { get; private set; }
    }
}
