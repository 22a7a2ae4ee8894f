using System;
using TalviVel.Shared.AgentAPI.SOAP;

namespace TalviVel.UI.Shared.Business.Jobs
{
    /// <summary>
    /// Backup run options of a vSphere job; paths on the agent use its file system separator.
    /// </summary>
    [Serializable]
    public class VsphereBackupOptions : BackupOptions
    {
        internal VsphereBackupOptions(JobProcessing processing, string fileSystemSeparator)
            : base(processing)
        {
            FileSystemSeparator = fileSystemSeparator;
        }

        public string FileSystemSeparator { get; private set; }
    }
}
