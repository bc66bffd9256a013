/*
 * Turns a TimeUnitOfMeasure value into a capitalised plural label or a lower-case short form,
 * through two independent switches. Any value not listed in a switch returns "None".
 */
using Belrador.Common.Enums;

namespace Belrador.Common.Extensions
{
    public static class TimeUnitOfMeasureExtensions
    {
        /// <summary>
        /// Gets the display string for TimeUnitOfMeasure.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <returns></returns>
        public static string GetDisplayName(this TimeUnitOfMeasure value)
        {
            // Labels are capitalised plurals, so Hour gives "Hours".
            switch (value)
            {
                case TimeUnitOfMeasure.Minute:
                    return "Minutes";
                case TimeUnitOfMeasure.Hour:
                    return "Hours";
                case TimeUnitOfMeasure.Day:
                    return "Days";
                default:
                    return "None";

            }
        }

        /// <summary>
        /// Gets the unit abbreviation.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <returns></returns>
        public static string GetUnitAbbreviation(this TimeUnitOfMeasure value)
        {
            // Only Minute is shortened ("mins"); Hour and Day give the same words as their labels,
            // but in lower case.
            switch (value)
            {
                case TimeUnitOfMeasure.Minute:
                    return "mins";
                case TimeUnitOfMeasure.Hour:
                    return "hours";
                case TimeUnitOfMeasure.Day:
                    return "days";
                default:
                    return "None";

            }
        }
    }//Eom
}
