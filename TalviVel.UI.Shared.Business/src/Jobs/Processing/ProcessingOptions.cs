using System;
using TalviVel.Shared.AgentAPI.SOAP;

namespace TalviVel.UI.Shared.Business.Jobs.Processing
{
    /// <summary>
    /// How a job's data is processed; jobs without their own options write back what they loaded.
    /// </summary>
    [Serializable]
    public class ProcessingOptions : BusinessObject
    {
        private readonly JobProcessing jobProcessing;

        internal ProcessingOptions(JobProcessing jobProcessing)
        {
            this.jobProcessing = jobProcessing;
        }

        /// <summary>
        /// A copy, so that changes to it don't reach these options.
        /// </summary>
        internal virtual JobProcessing ToSoapObject()
        {
            return new JobProcessing
            {
                compression = jobProcessing.compression,
                retention = jobProcessing.retention,
                quickFileScan = jobProcessing.quickFileScan,
            };
        }
    }
}
