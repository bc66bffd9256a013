/*
 * Rounds values to decimal places or to significant digits, and passes null through unchanged.
 */
using System;

namespace Belrador.Common.Functions.Mathematics
{
    public static class Rounding
    {
        public static double? RoundNullables(double? value, int decimals)
        {
            if (value.HasValue)
            {
                return Math.Round(value.Value, decimals);
            }
            return value;
        }

        public static decimal? RoundNullables(decimal? value, int decimals)
        {
            if (value.HasValue)
            {
                return Math.Round(value.Value, decimals);
            }
            return value;
        }

        public static double RoundSignificantDigits(double value, int digits)
        {
            if (value == 0)
                return 0;

            // The scale brings the value just below 1. For 1234.5 the scale is 10^4, and 0.12345
            // rounds to 0.12 for 2 digits, giving 1200. Zero returns early because Log10(0) is
            // negative infinity.
            double scale = Math.Pow(10, Math.Floor(Math.Log10(Math.Abs(value))) + 1);
            return scale * Math.Round(value / scale, digits);
        }

        public static double TruncateSignificantDigits(double value, int digits)
        {
            if (value == 0)
                return 0;

            // For 1234.5 with 2 digits the scale is 10^2, and truncating 12.345 to 12 gives 1200.
            // Negative values truncate toward zero.
            double scale = Math.Pow(10, Math.Floor(Math.Log10(Math.Abs(value))) + 1 - digits);
            return scale * Math.Truncate(value / scale);
        }

    }
}
