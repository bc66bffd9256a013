using Belrador.Common.Enums;

namespace Belrador.Common.Extensions
{
    /// <summary>
    /// Display strings for length units; unknown values map to "None" rather than throwing.
    /// </summary>
    public static class LengthUnitOfMeasureExtensions
    {
        /// <summary>
        /// Gets the display string for LengthUnitOfMeasure.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <returns></returns>
        public static string GetDisplayName(this LengthUnitOfMeasure value)
        {
            // New enum members fall to the default case until a case is added for them.
            switch (value)
            {
                case LengthUnitOfMeasure.Foot:
                    return "Foot (ft)";
                case LengthUnitOfMeasure.Meter:
                    return "Meter (m)";
                default:
                    // "None" is also returned for any value cast from an out-of-range integer.
                    return "None";
            }
        }

        /// <summary>
        /// Gets the unit abbreviation.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <returns></returns>
        public static string GetUnitAbbreviation(this LengthUnitOfMeasure value)
        {
            // The abbreviation for an unmapped value is the word "None", not an empty string.
            switch (value)
            {
                case LengthUnitOfMeasure.Foot:
                    return "ft";
                case LengthUnitOfMeasure.Meter:
                    return "m";
                default:
                    return "None";
            }
        }
    }//Eom
}
