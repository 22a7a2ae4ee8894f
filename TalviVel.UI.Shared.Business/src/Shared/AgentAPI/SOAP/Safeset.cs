using System;

namespace TalviVel.Shared.AgentAPI.SOAP
{
    /// <summary>
    /// One safeset (backup set) of a job on its vault.
    /// </summary>
    public class SafesetInfo
    {
        public uint id;
        public DateTime backupTime;
        public bool encrypted;
    }
}
