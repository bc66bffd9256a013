/*
 * Builds a status line like the minute formatter but in whole seconds. For example, 1234.6 and
 * 1500 give "Wait 1,235 (1,500) sec" under a comma-grouping culture.
 */
using System;

namespace Belrador.Common.Functions.Formats.DateTimes
{
    public static class Seconds
    {
        public static string Format(string message, double actual, double setpoint)
        {
            return string.Format("{0} {1} ({2}) sec", message, actual.ToString("N0"), setpoint.ToString("N0"));
        }

        public static string Format(string message, TimeSpan actual, TimeSpan setpoint)
        {
            return string.Format("{0} {1} ({2}) sec", message, actual.TotalSeconds.ToString("N0"), setpoint.TotalSeconds.ToString("N0"));
        }
    }
}
