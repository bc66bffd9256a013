using System;

namespace Belrador.Common.Helpers.Strings
{
    /// <summary>
    /// Text forms of time spans shown on the status bar.
    /// </summary>
    internal static class TimeSpanStrings
    {
        /// <summary>
        /// Hours, minutes and seconds; days are not shown, so hours wrap past 24.
        /// </summary>
        public const string TIME_FORMAT = @"hh\:mm\:ss";

        public static string ToTimeString(TimeSpan value) => value.ToString(TIME_FORMAT);
    }
}
