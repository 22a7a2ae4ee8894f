/*
 * Wraps the agent's compression level text with a parsed Level member.
 */
using System;

namespace TalviVel.UI.Shared.Business.Jobs.Processing
{
    /// <summary>
    /// Compression level as the agent names it.
    /// </summary>
    [Serializable]
    public class CompressionLevel : EnumeratedType
    {
        public enum Level
        {
            /// <summary>
            /// None has no static instance; it can come from text, such as a stored level the agent
            /// doesn't list.
            /// </summary>
            None,
            Faster,
            Smaller
        }

        public static readonly CompressionLevel Faster = new CompressionLevel("Faster");
        public static readonly CompressionLevel Smaller = new CompressionLevel("Smaller");

        public CompressionLevel(string compressionLevel)
            : base(ParseMember<Level>(compressionLevel), compressionLevel)
        {
        }
    }
}
