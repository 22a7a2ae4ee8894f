using System;
using System.Collections.ObjectModel;

namespace TalviVel.UI.Shared.Business.Jobs.Log
{
    /// <summary>
    /// How much a job's log records.
    /// </summary>
    [Serializable]
    public class LogDetailLevel : EnumeratedType
    {
        public enum Level
        {
            Summary,
            Directory,
            Files
        }

        public static readonly LogDetailLevel Summary = new LogDetailLevel(Level.Summary);
        public static readonly LogDetailLevel Directory = new LogDetailLevel(Level.Directory);
        public static readonly LogDetailLevel Files = new LogDetailLevel(Level.Files);

        /// <summary>
        /// Every level, from the least to the most detailed.
        /// </summary>
        public static readonly ReadOnlyCollection<LogDetailLevel> All = Array.AsReadOnly(new[] { Summary, Directory, Files });

        private LogDetailLevel(Level level)
            : base(level, level.ToString())
        {
        }
    }
}
