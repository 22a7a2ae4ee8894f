/*
 * Declares an agent's read-only feature checks: its compression levels, and whether it supports
 * random restore and VM backup verification.
 */
using System.Collections.ObjectModel;
using TalviVel.UI.Shared.Business.Jobs.Processing;

namespace TalviVel.UI.Shared.Business.Agents
{
    /// <summary>
    /// What an agent supports.
    /// </summary>
    public interface IAgentFeatures
    {
        ReadOnlyCollection<CompressionLevel> SupportedCompressionLevels { get; }

        bool SupportsRandomRestore { get; }

        bool SupportsVmBackupVerification { get; }
    }
}
