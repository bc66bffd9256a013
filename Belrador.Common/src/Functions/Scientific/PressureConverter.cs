/*
 * Converts pressures between psi and other units and between gauge and absolute, and formats them
 * for display. Each unit conversion multiplies psi by a constant going out and divides by the same
 * constant coming back, so a round trip returns the input up to floating-point error.
 */
using System;
using Belrador.Common.Constants;
using Belrador.Common.Enums;

namespace Belrador.Common.Functions.Scientific
{
    public static class PressureConverter
    {
        /// <summary>
        /// Holds the same value as PressureConstants.SEA_LEVEL_PSIA and is fixed at compile time.
        /// </summary>
        public const double SEA_LEVEL_PSIA = PressureConstants.SEA_LEVEL_PSIA;

        /// <summary>
        /// Absolute pressure is gauge plus atmosphere: 5 gauge at 14.7 atmosphere gives 19.7.
        /// </summary>
        public static double ConvertToAbsoluteFromGauge(double gaugePressure, double atmosphericPressure)
        {
            return atmosphericPressure + gaugePressure;
        }

        /// <summary>
        /// The number of decimals depends on the magnitude of the value in the given unit, and the
        /// sign does not affect the choice. N formats use the current culture, so 1500 mmHg shows
        /// as "1,500" under a comma-grouping culture.
        /// </summary>
        public static string RoundDisplayValue(double pressure, PressureUnitOfMeasure unitOfMeasure)
        {
            double x = Math.Abs(pressure);

            switch (unitOfMeasure)
            {
                case PressureUnitOfMeasure.Psi:
                    // Only values strictly above 1 get one decimal, so 1 itself shows as "1.00"
                    // and 0.456 shows as "0.46".
                    if (x > 1)
                        return pressure.ToString("N1");
                    return pressure.ToString("N2");
                case PressureUnitOfMeasure.InHg:
                    if (x > 1)
                        return pressure.ToString("N1");
                    return pressure.ToString("N2");
                case PressureUnitOfMeasure.MmHg:
                    // This threshold is inclusive: 10 shows as "10", and 9.96 shows as "10.0".
                    if (x >= 10)
                        return pressure.ToString("N0");
                    return pressure.ToString("N1");
                case PressureUnitOfMeasure.KPa:
                    if (x >= 10)
                        return pressure.ToString("N0");
                    return pressure.ToString("N1");
                case PressureUnitOfMeasure.Millibar:
                    if (x >= 10)
                        return pressure.ToString("N0");
                    return pressure.ToString("N1");
                case PressureUnitOfMeasure.Torr:
                    if (x >= 10)
                        return pressure.ToString("N0");
                    return pressure.ToString("N1");
                // Any unit not listed falls back to the unformatted default ToString.
                default:
                    return pressure.ToString();
            }
        }

        /// <summary>
        /// Reverses ConvertToAbsoluteFromGauge: 19.7 absolute at 14.7 gives 5 gauge. A negative
        /// result means the pressure is below atmosphere.
        /// </summary>
        public static double ConvertToGaugeFromAbsoute(double absolutePressure, double atmosphericPressure)
        {
            return absolutePressure - atmosphericPressure;
        }

        /// <summary>
        /// Convert psi to inches of Mercury (InHG)
        /// </summary>
        /// <param name="psi"></param>
        /// <returns></returns>
        public static double ConvertToInchHgFromPsi(double psi)
        {
            return psi * PressureConstants.PSIA_TO_INCH_HG;
        }

        public static double ConvertToKiloPascalFromPsi(double psi)
        {
            return psi * PressureConstants.PSIA_TO_KILOPASCAL;
        }

        public static double ConvertToMillibarFromPsi(double psi)
        {
            return psi * PressureConstants.PSIA_TO_MILLIBAR;
        }

        public static double ConvertToMillimeterHgFromPsi(double psi)
        {
            return psi * PressureConstants.PSIA_TO_MILLIMETER_HG;
        }
        
        /// <summary>
        /// Convert InHg to Psi.
        /// </summary>
        /// <param name="inHg"></param>
        /// <returns></returns>
        public static double ConvertToPsiFromInchHg(double inHg)
        {
            return inHg / PressureConstants.PSIA_TO_INCH_HG;
        }
        
        /// <summary>
        /// Takes kilopascals, not pascals, so pascal values must be divided by 1000 first.
        /// </summary>
        public static double ConvertToPsiFromKiloPascal(double kPa)
        {
            return kPa / PressureConstants.PSIA_TO_KILOPASCAL;
        }

        public static double ConvertToPsiFromMillibar(double mbar)
        {
            return mbar / PressureConstants.PSIA_TO_MILLIBAR;
        }

        public static double ConvertToPsiFromMillimeterHg(double mmHg)
        {
            return mmHg / PressureConstants.PSIA_TO_MILLIMETER_HG;
        }

        public static double ConvertToPsiFromTorr(double torr)
        {
            return torr / PressureConstants.PSIA_TO_TORR;
        }
        
        public static double ConvertToTorrFromPsi(double psi)
        {
            return psi * PressureConstants.PSIA_TO_TORR;
        }
    }
}
