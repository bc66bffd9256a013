/*
 * Converts volumes between liters, milliliters and cubic centimeters, treating a milliliter and a
 * cubic centimeter as equal.
 */
using Belrador.Common.Constants;

namespace Belrador.Common.Functions.Scientific
{
    public static class VolumeConverter
    {
        /// <summary>
        /// LITER_TO_MILLILITER is used as cubic centimeters per liter, because the two units are
        /// taken as equal.
        /// </summary>
        public static double ConvertToCubicCentimeterFromLiters(double liters)
        {
            return liters * VolumeConstants.LITER_TO_MILLILITER;
        }

        public static double ConvertToCubicCentimeterFromMilliliters(double milliliters)
        {
            return milliliters * 1;
        }

        public static double ConvertToLitersFromCubicCentimeters(double cubicCentimeters)
        {
            return cubicCentimeters / VolumeConstants.LITER_TO_MILLILITER;
        }

        public static double ConvertToMillilitersFromCubicCentimeters(double cubicCentimeters)
        {
            return cubicCentimeters * 1;
        }
    }
}
