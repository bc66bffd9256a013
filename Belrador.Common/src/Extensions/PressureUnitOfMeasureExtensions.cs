/*
 * Maps each PressureUnitOfMeasure value to either a long display label or a short unit symbol. The
 * symbol also marks the pressure as absolute or gauge. Both methods are plain switches with no
 * shared state, and any value not listed returns "None".
 */
using Belrador.Common.Enums;

namespace Belrador.Common.Extensions
{
    public static class PressureUnitOfMeasureExtensions
    {
        /// <summary>
        /// Gets the display string for PressureUnitOfMeasure.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <returns></returns>
        public static string GetDisplayName(this PressureUnitOfMeasure value)
        {
            // Each label pairs the unit's full name with its symbol in parentheses, for example
            // KPa gives "KiloPascal (kPa)".
            switch (value)
            {
                case PressureUnitOfMeasure.Psi:
                    return "Pounds/Square Inch (psi)";
                case PressureUnitOfMeasure.InHg:
                    return "Inches Mercury (inHg)";
                case PressureUnitOfMeasure.MmHg:
                    return "mm Mercury (mmHg)";
                case PressureUnitOfMeasure.KPa:
                    return "KiloPascal (kPa)";
                case PressureUnitOfMeasure.Millibar:
                    return "Millibar (mbar)";
                case PressureUnitOfMeasure.Torr:
                    return "Torr (torr)";
                default:
                    return "None";
            }
        }

        /// <summary>
        /// Gets the unit abbreviation.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <param name="isGauge">if set to <c>true</c> [is gauge].</param>
        /// <returns></returns>
        public static string GetUnitAbbreviation(this PressureUnitOfMeasure value, bool isGauge = false)
        {
            // Absolute is the default, so a call without isGauge, or with false, gets the "a"
            // suffix forms.
            var modeChar = "(a)";
            var modeCharSym = "a";
            if (isGauge)
            {
                modeChar = "(g)";
                modeCharSym = "g";
            }
            // Psi takes the bare letter while every other unit takes the parenthesised form. For
            // example, Psi with isGauge true gives "psig" and with false gives "psia", while KPa
            // gives "kPa(g)" or "kPa(a)".
            switch (value)
            {
                case PressureUnitOfMeasure.Psi:
                    return $"psi{modeCharSym}";
                case PressureUnitOfMeasure.InHg:
                    return $"inHg{modeChar}";
                case PressureUnitOfMeasure.MmHg:
                    return $"mmHg{modeChar}";
                case PressureUnitOfMeasure.KPa:
                    return $"kPa{modeChar}";
                case PressureUnitOfMeasure.Millibar:
                    return $"mbar{modeChar}";
                case PressureUnitOfMeasure.Torr:
                    return $"torr{modeChar}";
                // The fallback ignores isGauge and returns "None" with no mode suffix.
                default:
                    return "None";
            }
        }
    }//EOM
}
