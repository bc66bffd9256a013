using System;
using System.IO;

namespace Belrador.Logging
{
    /// <summary>
    /// Appends lines to a log file. Its callers are mostly catch blocks, so it never throws.
    /// </summary>
    public static class LogWriter
    {
        #region Fields
        /// <summary>
        /// Serializes writes from the polling threads.
        /// </summary>
        private static readonly object _Lock = new object();
        #endregion

        #region Public Methods
        /// <summary>
        /// Appends the text as one line to the file, creating the file and its folder when missing.
        /// </summary>
        /// <param name="filePath">The log file.</param>
        /// <param name="text">The line to append; callers add their own timestamp.</param>
        public static void WriteToFile(string filePath, string text)
        {
            try
            {
                if (string.IsNullOrWhiteSpace(filePath)) { return; }

                var directory = Path.GetDirectoryName(filePath);
                if (!string.IsNullOrEmpty(directory)) { Directory.CreateDirectory(directory); }

                lock (_Lock)
                {
                    File.AppendAllText(filePath, text + Environment.NewLine);
                }
            }
            catch
            {
                // Logging must never break the caller.
            }
        }
        #endregion
    }
}
