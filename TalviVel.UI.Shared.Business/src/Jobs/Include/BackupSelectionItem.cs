using System;
using TalviVel.Shared.AgentAPI.SOAP;

namespace TalviVel.UI.Shared.Business.Jobs.Include
{
    /// <summary>
    /// One include or exclude selection of a job: where the selection starts.
    /// </summary>
    [Serializable]
    public class BackupSelectionItem : BusinessObject
    {
        public BackupSelectionItem(string startLocation, bool isInclude)
        {
            StartLocation = startLocation;
            IsInclude = isInclude;
        }

        public string StartLocation { get; private set; }

        public bool IsInclude { get; private set; }

        internal JobSelection ToSoapObject()
        {
            return new JobSelection { startLocation = StartLocation };
        }
    }
}
