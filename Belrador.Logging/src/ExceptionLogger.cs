using System;

namespace Belrador.Logging
{
    /// <summary>
    /// Writes error messages and exceptions to an error log file.
    /// </summary>
    public static class ExceptionLogger
    {
        #region Public Methods
        /// <summary>
        /// Writes a message to the error log.
        /// </summary>
        /// <param name="message">The message.</param>
        /// <param name="filePath">The error log file; nothing is written when it is not set.</param>
        public static void WriteToFile(string message, string filePath)
        {
            LogWriter.WriteToFile(filePath, $"{DateTime.Now:MM/dd/yyyy HH:mm:ss.fff} - {message}");
        }

        /// <summary>
        /// Writes a message and the exception, with its stack trace, to the error log.
        /// </summary>
        /// <param name="message">The message.</param>
        /// <param name="ex">The exception.</param>
        /// <param name="filePath">The error log file; nothing is written when it is not set.</param>
        public static void WriteToFile(string message, Exception ex, string filePath)
        {
            WriteToFile($"{message}{Environment.NewLine}{ex}", filePath);
        }

        /// <summary>
        /// Writes the exception to the error log.
        /// </summary>
        /// <param name="ex">The exception.</param>
        /// <param name="filePath">The error log file; nothing is written when it is not set.</param>
        /// <param name="includeStackTrace">Whether the stack trace is written.</param>
        /// <param name="includeInnerExceptions">Whether the inner exceptions' messages are written.</param>
        public static void WriteToFile(Exception ex, string filePath, bool includeStackTrace = false, bool includeInnerExceptions = false)
        {
            var text = $"{ex?.GetType().Name}: {ex?.Message}";
            if (includeStackTrace) { text += Environment.NewLine + ex?.StackTrace; }
            for (var inner = includeInnerExceptions ? ex?.InnerException : null; inner != null; inner = inner.InnerException)
            {
                text += $"{Environment.NewLine}Inner {inner.GetType().Name}: {inner.Message}";
            }
            WriteToFile(text, filePath);
        }
        #endregion
    }
}
