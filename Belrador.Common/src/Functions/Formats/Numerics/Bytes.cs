/*
 * Clamps numbers into the 0–255 byte range and swaps one byte value for another.
 */
using System;

namespace Belrador.Common.Functions.Formats.Numerics
{
    public static class Bytes
    {
        /// <summary>
        /// Values above 255 become 255 and negatives become 0, so Convert.ToByte never sees an
        /// out-of-range int.
        /// </summary>
        public static byte LimitToByte(int value)
        {
            if (value > 255)
            {
                return 255;
            }
            else if (value < 0)
            {
                return 0;
            }
            return Convert.ToByte(value);
        }

        /// <summary>
        /// NaN becomes 0. In-range fractions are rounded by Convert.ToByte to the nearest integer
        /// with ties to even, so 2.5 gives 2 and 3.5 gives 4.
        /// </summary>
        public static byte LimitToByte(double value)
        {
            if (value > 255)
            {
                return 255;
            }
            else if (value < 0 || Double.IsNaN(value))
            {
                return 0;
            }
            else if (Double.IsInfinity(value))
            {
                return 255;
            }
            else if (Double.IsNegativeInfinity(value))
            {
                return 0;
            }

            return Convert.ToByte(value);
        }

        public static byte LimitToByte(byte value)
        {
            if (value > 255)
            {
                return 255;
            }
            else if (value < 0)
            {
                return 0;
            }
            return value;
        }

        /// <summary>
        /// By default 13 is replaced with 12; any other byte passes through unchanged.
        /// </summary>
        public static byte Replace(byte value, byte oldValue = 13, byte newValue = 12)
        {
            if (value == oldValue)
            {
                return newValue;
            }
            return value;
        }


    }
}
