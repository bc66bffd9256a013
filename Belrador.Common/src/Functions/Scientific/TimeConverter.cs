namespace Belrador.Common.Functions.Scientific
{
    public static class TimeConverter
    {
        public static double ConvertToDaysFromMinutes(double minutes)
        {
            // 1440 minutes per day. The divisor is an int but the operand is a double, so the
            // division is floating-point.
            return minutes / 1440;
        }

        public static double ConvertToHoursFromMinutes(double minutes)
        {
            return minutes / 60;
        }

        public static double ConvertToMinutesFromDays(double days)
        {
            return days * 1440;
        }

        public static double ConvertToMinutesFromHours(double hours)
        {
            return hours * 60;
        }
    }
}
