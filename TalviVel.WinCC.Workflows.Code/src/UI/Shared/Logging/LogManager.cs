using System;
using System.Diagnostics;

namespace TalviVel.UI.Shared.Logging
{
    /// <summary>
    /// Gives the console's logger.
    /// </summary>
    public static class LogManager
    {
        private static readonly Logger logger = new Logger();

        public static Logger Logger
        {
            get { return logger; }
        }
    }

    /// <summary>
    /// Writes log entries to the trace listeners.
    /// </summary>
    public class Logger
    {
        /// <summary>
        /// Logs the formatted text followed by the exception.
        /// </summary>
        public void Error(Exception ex, string format, params object[] args)
        {
            Trace.TraceError("{0}{1}{2}", string.Format(format, args), Environment.NewLine, ex);
        }
    }
}
