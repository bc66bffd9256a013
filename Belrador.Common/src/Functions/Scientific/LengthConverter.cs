using System;
using Belrador.Common.Functions.Constants;

namespace Belrador.Common.Functions.Scientific
{
    public static class LengthConverter
    {
        /// <summary>
        /// Convert Meters to Feet.
        /// </summary>
        /// <param name="meters"></param>
        /// <returns></returns>
        public static double ConvertToFeetFromMeters(double meters)
        {
            // 3.2808 feet per meter. The inverse below divides by the same factor, so the two
            // functions round-trip.
            return meters * LengthConstants.METER_TO_FOOT;
        }

        /// <summary>
        /// Convert Feet to Meters.
        /// </summary>
        /// <param name="feet"></param>
        /// <returns></returns>
        public static double ConvertToMetersFromFeet(double feet)
        {
            return feet / LengthConstants.METER_TO_FOOT;
        }
    }
}
