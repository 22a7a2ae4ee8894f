using System;

namespace TalviVel.UI.Shared.Business.Jobs
{
    /// <summary>
    /// Windows event that can start a backup, as the agent names it.
    /// </summary>
    [Serializable]
    public class WindowsEventBackupTriggerType : EnumeratedType
    {
        public enum Trigger
        {
            UserLogoff,
            SystemShutdown,
            SystemStartup
        }

        public WindowsEventBackupTriggerType(string trigger)
            : base(ParseMember<Trigger>(trigger), trigger)
        {
        }
    }
}
