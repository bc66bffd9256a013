/*
 * MINS_IN_DAY is computed at compile time: 60 × 24 = 1440.
 */
namespace Belrador.Common.Functions.Constants
{
    public static class TimeConstants
    {
        public const double MINS_IN_HOUR = 60;
        public const double SECS_IN_MIN = 60;
        public const double MINS_IN_DAY = MINS_IN_HOUR * 24;
    }
}
