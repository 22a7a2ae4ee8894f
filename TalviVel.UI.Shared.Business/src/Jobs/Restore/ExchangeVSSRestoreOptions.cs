using System;

namespace TalviVel.UI.Shared.Business.Jobs.Restore
{
    /// <summary>
    /// Options of a restore from an Exchange VSS job.
    /// </summary>
    [Serializable]
    public class ExchangeVSSRestoreOptions : AbstractRestoreOptions
    {
    }
}
