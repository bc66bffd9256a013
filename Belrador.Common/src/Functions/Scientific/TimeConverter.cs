/*
 * Converts minutes to and from hours and days by dividing or multiplying by the per-hour and
 * per-day minute constants. Fractions are kept and nothing is rounded.
 */
using Belrador.Common.Functions.Constants;

namespace Belrador.Common.Functions.Scientific
{
    public static class TimeConverter
    {
        public static double ConvertToDaysFromMinutes(double minutes)
        {
            // 1440 minutes per day.
            return minutes / TimeConstants.MINS_IN_DAY;
        }

        public static double ConvertToHoursFromMinutes(double minutes)
        {
            return minutes / TimeConstants.MINS_IN_HOUR;
        }

        /// <summary>
        /// Reverses ConvertToDaysFromMinutes, so 0.5 days gives half a day's minutes.
        /// </summary>
        public static double ConvertToMinutesFromDays(double days)
        {
            return days * TimeConstants.MINS_IN_DAY;
        }

        public static double ConvertToMinutesFromHours(double hours)
        {
            return hours * TimeConstants.MINS_IN_HOUR;
        }
    }
}
