using System;
using System.Diagnostics;
using System.IO;

namespace Belrador.Common.Utils.PerformanceMonitoring
{
    /// <summary>
    /// A helper class for printing log lines to a trace log.
    /// </summary>
    internal class PerformanceLogHelper
    {
        /// <summary>
        /// The file is opened and closed for each line, so the logger never holds it open between
        /// writes.
        /// </summary>
        private string _LogPath;

        /// <summary>
        /// Initializes a new instance of the <see cref="PerformanceLogHelper"/> class.
        /// </summary>
        /// <param name="logPath">The log path.</param>
        /// <exception cref="ArgumentNullException">Log path must have a value</exception>
        internal PerformanceLogHelper(string logPath)
        {
            // Whitespace-only paths are rejected along with null and empty ones.
            if (string.IsNullOrWhiteSpace(logPath))
            {
                // The message text is passed as the parameter name of ArgumentNullException.
                throw new ArgumentNullException("Log path must have a value");
            }

            _LogPath = logPath;
        }

        /// <summary>
        /// Prints out to log the specified log line.
        /// </summary>
        /// <param name="line">The log line.</param>
        internal void PrintOutToLog(string line)
        {
            // A write failure only reaches Trace output, so lines can be lost without notice to
            // the caller.
            try
            {
                // Append mode creates the file when it does not exist; a missing directory throws
                // and lands in the catch.
                using (StreamWriter outputFileStream = new StreamWriter(_LogPath, true))
                {
                    outputFileStream.WriteLine(line);
                }
            }
            catch (Exception exc)
            {
                // This goes to trace listeners, so it shows nothing unless a listener is
                // configured.
                System.Diagnostics.Trace.WriteLine(exc.Message);
                System.Diagnostics.Trace.WriteLine(exc.StackTrace);
            }
        }
    }
}
