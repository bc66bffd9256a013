using System;
using System.IO;

namespace Belrador.Logging
{
    /// <summary>
    /// Writes debug messages and exceptions to a log file in a folder.
    /// </summary>
    public static class DebugLog
    {
        #region Constants
        private const string DEFAULT_FILE_NAME = "DebugLog";
        private const string EXTENSION = ".txt";
        #endregion

        #region Public Methods
        /// <summary>
        /// Writes a message to the log.
        /// </summary>
        /// <param name="directory">The log folder, or the full path of the log file when <paramref name="fileName"/> is empty.</param>
        /// <param name="message">The message.</param>
        /// <param name="fileName">The log file's name, without extension.</param>
        /// <param name="logTime">Whether the line starts with the time.</param>
        public static void WriteToLog(string directory, string message, string fileName = "", bool logTime = true)
        {
            try
            {
                var line = logTime ? $"{DateTime.Now:MM/dd/yyyy HH:mm:ss.fff} - {message}" : message;
                LogWriter.WriteToFile(GetFilePath(directory, fileName), line);
            }
            catch
            {
                // An invalid path must not break the caller, which is mostly a catch block.
            }
        }

        /// <summary>
        /// Writes an exception, with its stack trace, to the log.
        /// </summary>
        /// <param name="directory">The log folder, or the full path of the log file when <paramref name="fileName"/> is empty.</param>
        /// <param name="exception">The exception.</param>
        /// <param name="fileName">The log file's name, without extension.</param>
        public static void WriteToLog(string directory, Exception exception, string fileName = "")
        {
            WriteToLog(directory, exception?.ToString(), fileName);
        }
        #endregion

        #region Private Methods
        /// <summary>
        /// The log file: the directory itself when it names a file and no file name is given.
        /// </summary>
        private static string GetFilePath(string directory, string fileName)
        {
            if (string.IsNullOrWhiteSpace(directory)) { return null; }

            if (string.IsNullOrEmpty(fileName))
            {
                if (Path.HasExtension(directory)) { return directory; }
                fileName = DEFAULT_FILE_NAME;
            }

            return Path.Combine(directory, fileName + EXTENSION);
        }
        #endregion
    }
}
