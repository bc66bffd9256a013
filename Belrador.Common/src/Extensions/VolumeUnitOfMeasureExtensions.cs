/*
 * Maps each VolumeUnitOfMeasure value to display text: a full name that contains the abbreviation,
 * or the abbreviation alone. Any value not listed gives "None".
 */
using Belrador.Common.Enums;

namespace Belrador.Common.Extensions
{
    // ====================================================================================================

    public static class VolumeUnitOfMeasureExtensions
    {
        /// <summary>
        /// The full names repeat the abbreviations as literal text rather than calling
        /// GetUnitAbbreviation, so both switches must be kept in step when a unit is added or
        /// renamed.
        /// </summary>
        public static string GetDisplayName(this VolumeUnitOfMeasure value)
        {
            switch (value)
            {
                case VolumeUnitOfMeasure.Milliliters: return "Milliliter (mL)";
                case VolumeUnitOfMeasure.Liters: return "Liter (L)";
                case VolumeUnitOfMeasure.CubicCentimeter: return "Cubic Centimeter (cc)";
                default: return "None";
            }
        }

        public static string GetUnitAbbreviation(this VolumeUnitOfMeasure value)
        {
            switch (value)
            {
                case VolumeUnitOfMeasure.Milliliters: return "mL";
                case VolumeUnitOfMeasure.Liters: return "L";
                case VolumeUnitOfMeasure.CubicCentimeter: return "cc";
                default: return "None";
            }
        }
    }
}
