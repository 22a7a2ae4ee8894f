using System;
using System.Collections.ObjectModel;
using System.Linq;
using TalviVel.Shared.AgentAPI.SOAP;
using TalviVel.UI.Shared.Business.Agents.Configuration;

namespace TalviVel.UI.Shared.Business.Jobs.Processing
{
    /// <summary>
    /// Compression and retention of a file job.
    /// </summary>
    [Serializable]
    public class LocalFileProcessingOptions : ProcessingOptions
    {
        /// <summary>
        /// A new job's options: the agent's first compression level and first retention.
        /// </summary>
        internal LocalFileProcessingOptions(AgentConfiguration agentConfiguration, ReadOnlyCollection<CompressionLevel> compressionLevels, ReadOnlyCollection<Retention> retentions)
            : base(new JobProcessing())
        {
            CompressionLevel = compressionLevels.FirstOrDefault();
            var retention = retentions.FirstOrDefault();
            RetentionName = retention == null ? null : retention.Name;
        }

        /// <summary>
        /// A loaded job's options; a level the agent doesn't list is kept as it was stored.
        /// </summary>
        internal LocalFileProcessingOptions(JobProcessing jobProcessing, ReadOnlyCollection<CompressionLevel> compressionLevels, ReadOnlyCollection<Retention> retentions)
            : base(jobProcessing)
        {
            if (jobProcessing.compression != null)
            {
                CompressionLevel = compressionLevels.FirstOrDefault(level => level.OriginalValue == jobProcessing.compression)
                    ?? new CompressionLevel(jobProcessing.compression);
            }
            RetentionName = jobProcessing.retention;
        }

        public CompressionLevel CompressionLevel { get; set; }

        /// <summary>
        /// The name of one of the agent's retentions.
        /// </summary>
        public string RetentionName { get; set; }

        internal override JobProcessing ToSoapObject()
        {
            var processing = base.ToSoapObject();
            processing.compression = CompressionLevel == null ? null : CompressionLevel.OriginalValue;
            processing.retention = RetentionName;
            return processing;
        }
    }
}
