using System;

namespace Belrador.Common.Functions.Scientific
{
    public static class Conversions
    {
        /// <summary>
        /// Convert Celcius to Kelvins.
        /// </summary>
        /// <param name="celsius"></param>
        /// <returns></returns>
        public static double CelsiusToKelvins(double celsius)
        {
            // The offset is exact, so converting to kelvins and back returns the input apart from
            // floating-point rounding.
            return celsius + 273.15;
        }

        /// <summary>
        /// Convert Kelvins to Celcius.
        /// </summary>
        /// <param name="kelvin"></param>
        /// <returns></returns>
        public static double KelvinsToCelsius(double kelvin)
        {
            return kelvin - 273.15;
        }
    }
}
