using System;

namespace Belrador.Common.Helpers.Strings
{
    /// <summary>
    /// Text forms of time spans shown on the status bar.
    /// </summary>
    internal static class TimeSpanStrings
    {
        /// <summary>
        /// Hours, minutes and seconds; the hours count on past 24 (25 hours show as 25:00:00).
        /// </summary>
        public static string ToTimeString(TimeSpan value) => $@"{(int)value.TotalHours:00}:{value:mm\:ss}";
    }
}
