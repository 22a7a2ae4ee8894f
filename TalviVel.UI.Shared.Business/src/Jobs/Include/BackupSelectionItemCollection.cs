using System;
using System.Collections.ObjectModel;
using System.Linq;
using TalviVel.Shared.AgentAPI.SOAP;

namespace TalviVel.UI.Shared.Business.Jobs.Include
{
    /// <summary>
    /// The include or the exclude selections of a job.
    /// </summary>
    [Serializable]
    public class BackupSelectionItemCollection : Collection<BackupSelectionItem>
    {
        public BackupSelectionItemCollection()
        {
        }

        /// <summary>
        /// The include (isInclude true) or exclude selections of one source.
        /// </summary>
        internal BackupSelectionItemCollection(JobSource jobSource, AbstractJob job, bool isInclude)
        {
            var selections = isInclude ? jobSource.include : jobSource.exclude;
            if (selections == null)
            {
                return;
            }

            foreach (var selection in selections)
            {
                Add(new BackupSelectionItem(selection.startLocation, isInclude));
            }
        }

        internal JobSelection[] ToSoapObject()
        {
            return this.Select(item => item.ToSoapObject()).ToArray();
        }
    }
}
