using System;
using TalviVel.Shared.AgentAPI.SOAP;

namespace TalviVel.UI.Shared.Business.Jobs
{
    /// <summary>
    /// One backup set of a job on its vault.
    /// </summary>
    [Serializable]
    public class Safeset : BusinessObject
    {
        internal Safeset(SafesetInfo safeset)
        {
            Id = safeset.id;
            BackupTime = safeset.backupTime;
            IsEncrypted = safeset.encrypted;
        }

        public uint Id { get; private set; }

        public DateTime BackupTime { get; private set; }

        public bool IsEncrypted { get; private set; }
    }
}
