/*
 * Unit-conversion extension methods grouped by quantity. The converter classes in
 * Functions.Scientific do the arithmetic. Each group pivots on one base unit: feet for length, psi
 * for pressure, minutes for time and cubic centimetres for volume. The ConvertToBaseFromOther and
 * ConvertToOtherFromBase pairs switch on a unit enum, so converting between two non-base units
 * takes two steps through the base. Any enum value a switch does not list returns the input
 * unchanged.
 */
using Belrador.Common.Constants;
using Belrador.Common.Enums;
using Belrador.Common.Functions.Scientific;

namespace Belrador.Common.Extensions.Scientific
{
    // ====================================================================================================

    public static class LengthConverterExtensions
    {
        /// <summary>
        /// These two wrappers hold no factor. LengthConverter does the arithmetic.
        /// </summary>
        public static double ConvertToFeetFromMeters(this double meters) => LengthConverter.ConvertToFeetFromMeters(meters);
        public static double ConvertToMetersFromFeet(this double feet) => LengthConverter.ConvertToMetersFromFeet(feet);

        /// <summary>
        /// Only Meter changes the value. Foot and any unlisted unit pass it through unchanged.
        /// </summary>
        public static double ConvertToFeetFromOther(this double length, LengthUnitOfMeasure unitOfMeasure)
        {
            switch (unitOfMeasure)
            {
                case LengthUnitOfMeasure.Foot: return length;
                case LengthUnitOfMeasure.Meter: return length.ConvertToFeetFromMeters();
                default: return length;
            }
        }

        /// <summary>
        /// The inverse of ConvertToFeetFromOther: Meter converts from feet, and every other unit
        /// returns the input.
        /// </summary>
        public static double ConvertToOtherFromFeet(this double feet, LengthUnitOfMeasure unitOfMeasure)
        {
            switch (unitOfMeasure)
            {
                case LengthUnitOfMeasure.Foot: return feet;
                case LengthUnitOfMeasure.Meter: return feet.ConvertToMetersFromFeet();
                default: return feet;
            }
        }
    }

    // ====================================================================================================

    public static class PressureConverterExtensions
    {
        /// <summary>
        /// Same value as PressureConstants.SEA_LEVEL_PSIA. A const is copied into calling code at
        /// compile time.
        /// </summary>
        public const double SEA_LEVEL_PSIA = PressureConstants.SEA_LEVEL_PSIA;

        public static double ConvertToInchHgFromPsi(this double psi) => PressureConverter.ConvertToInchHgFromPsi(psi);
        public static double ConvertToKiloPascalFromPsi(this double psi) => PressureConverter.ConvertToKiloPascalFromPsi(psi);
        public static double ConvertToMillibarFromPsi(this double psi) => PressureConverter.ConvertToMillibarFromPsi(psi);
        public static double ConvertToMillimeterHgFromPsi(this double psi) => PressureConverter.ConvertToMillimeterHgFromPsi(psi);
        public static double ConvertToPsiFromInchHg(this double inHg) => PressureConverter.ConvertToPsiFromInchHg(inHg);
        public static double ConvertToPsiFromKiloPascal(this double kPa) => PressureConverter.ConvertToPsiFromKiloPascal(kPa);
        public static double ConvertToPsiFromMillibar(this double mbar) => PressureConverter.ConvertToPsiFromMillibar(mbar);
        public static double ConvertToPsiFromMillimeterHg(this double mmHg) => PressureConverter.ConvertToPsiFromMillimeterHg(mmHg);
        public static double ConvertToPsiFromTorr(this double torr) => PressureConverter.ConvertToPsiFromTorr(torr);
        public static double ConvertToTorrFromPsi(this double psi) => PressureConverter.ConvertToTorrFromPsi(psi);

        /// <summary>
        /// The atmospheric pressure is passed through as given, and PressureConverter does the
        /// arithmetic.
        /// </summary>
        public static double ConvertToGaugeFromAbsolute(this double absolutePressure, double atmosphericPressure) => PressureConverter.ConvertToGaugeFromAbsoute(absolutePressure, atmosphericPressure);
        public static double ConvertToAbsoluteFromGauge(this double gaugePressure, double atmosphericPressure) => PressureConverter.ConvertToAbsoluteFromGauge(gaugePressure, atmosphericPressure);

        public static double ConvertToOtherFromPsi(this double psi, PressureUnitOfMeasure unitOfMeasure)
        {
            // Every branch, including default, assigns result, so the starting 0 is never
            // returned.
            double result = 0;

            switch (unitOfMeasure)
            {
                case PressureUnitOfMeasure.Psi: result = psi; break;
                case PressureUnitOfMeasure.InHg: result = psi.ConvertToInchHgFromPsi(); break;
                // For example, MmHg routes the psi value through ConvertToMillimeterHgFromPsi.
                case PressureUnitOfMeasure.MmHg: result = psi.ConvertToMillimeterHgFromPsi(); break;
                case PressureUnitOfMeasure.KPa: result = psi.ConvertToKiloPascalFromPsi(); break;
                case PressureUnitOfMeasure.Millibar: result = psi.ConvertToMillibarFromPsi(); break;
                case PressureUnitOfMeasure.Torr: result = psi.ConvertToTorrFromPsi(); break;
                // Psi and any unlisted unit return psi unchanged.
                default: result = psi; break;
            }

            return result;
        }

        /// <summary>
        /// The inverse of ConvertToOtherFromPsi: each listed unit maps to its ConvertToPsiFrom…
        /// wrapper, and Psi and unlisted units pass through.
        /// </summary>
        public static double ConvertToPsiFromOther(this double pressure, PressureUnitOfMeasure unitOfMeasure)
        {
            switch (unitOfMeasure)
            {
                case PressureUnitOfMeasure.Psi: return pressure;
                case PressureUnitOfMeasure.InHg: return pressure.ConvertToPsiFromInchHg();
                case PressureUnitOfMeasure.MmHg: return pressure.ConvertToPsiFromMillimeterHg();
                case PressureUnitOfMeasure.KPa: return pressure.ConvertToPsiFromKiloPascal();
                case PressureUnitOfMeasure.Millibar: return pressure.ConvertToPsiFromMillibar();
                case PressureUnitOfMeasure.Torr: return pressure.ConvertToPsiFromTorr();
                default: return pressure;
            }
        }
    }

    // ====================================================================================================

    public static class ScientificExtensions
    {
        /// <summary>
        /// Thin wrappers over Conversions for temperatures in Celsius and Kelvin.
        /// </summary>
        public static double CelsiusToKelvins(this double celsius) => Conversions.CelsiusToKelvins(celsius);
        public static double KelvinsToCelsius(this double kelvin) => Conversions.KelvinsToCelsius(kelvin);
    }

    // ====================================================================================================

    public static class TimeConverterExtensions
    {
        public static double ConvertToDaysFromMinutes(this double minutes) => TimeConverter.ConvertToDaysFromMinutes(minutes);

        /// <summary>
        /// Hour and Day are scaled to minutes through TimeConverter, and Minute and unlisted units
        /// return the duration unchanged.
        /// </summary>
        public static double ConvertToMinutesFromOther(this double duration, TimeUnitOfMeasure unitOfMeasure)
        {
            switch (unitOfMeasure)
            {
                case TimeUnitOfMeasure.Minute: return duration;
                case TimeUnitOfMeasure.Hour: return duration.ConvertToMinutesFromHours();
                case TimeUnitOfMeasure.Day: return duration.ConvertToMinutesFromDays();
                default: return duration;
            }
        }

        /// <summary>
        /// The inverse of ConvertToMinutesFromOther: only Hour and Day change the value.
        /// </summary>
        public static double ConvertToOtherFromMinutes(this double minutes, TimeUnitOfMeasure unitOfMeasure)
        {
            switch (unitOfMeasure)
            {
                case TimeUnitOfMeasure.Minute: return minutes;
                case TimeUnitOfMeasure.Hour: return minutes.ConvertToHoursFromMinutes();
                case TimeUnitOfMeasure.Day: return minutes.ConvertToDaysFromMinutes();
                default: return minutes;
            }
        }

        public static double ConvertToHoursFromMinutes(this double minutes) => TimeConverter.ConvertToHoursFromMinutes(minutes);
        public static double ConvertToMinutesFromDays(this double days) => TimeConverter.ConvertToMinutesFromDays(days);
        public static double ConvertToMinutesFromHours(this double hours) => TimeConverter.ConvertToMinutesFromHours(hours);
    }

    // ====================================================================================================

    public static class VolumeConverterExtensions
    {
        public static double ConvertToCubicCentimeterFromLiters(this double liters) => VolumeConverter.ConvertToCubicCentimeterFromLiters(liters);

        /// <summary>
        /// Milliliters and Liters convert through VolumeConverter, and CubicCentimeter and unlisted
        /// units return the volume unchanged.
        /// </summary>
        public static double ConvertToCubicCentimetersFromOther(this double volume, VolumeUnitOfMeasure unitOfMeasure)
        {
            switch (unitOfMeasure)
            {
                case VolumeUnitOfMeasure.Milliliters: return volume.ConvertToCubicCentimeterFromMilliliters();
                case VolumeUnitOfMeasure.Liters: return volume.ConvertToCubicCentimeterFromLiters();
                case VolumeUnitOfMeasure.CubicCentimeter: return volume;
                default: return volume;
            }
        }

        /// <summary>
        /// The inverse of ConvertToCubicCentimetersFromOther, pivoting on cubic centimetres in the
        /// same way.
        /// </summary>
        public static double ConvertToOtherFromCubicCentimeters(this double cubicCentimeters, VolumeUnitOfMeasure unitOfMeasure)
        {
            switch (unitOfMeasure)
            {
                case VolumeUnitOfMeasure.Milliliters: return cubicCentimeters.ConvertToMillilitersFromCubicCentimeters();
                case VolumeUnitOfMeasure.Liters: return cubicCentimeters.ConvertToLitersFromCubicCentimeters();
                case VolumeUnitOfMeasure.CubicCentimeter: return cubicCentimeters;
                default: return cubicCentimeters;
            }
        }

        public static double ConvertToCubicCentimeterFromMilliliters(this double milliliters) => VolumeConverter.ConvertToCubicCentimeterFromMilliliters(milliliters);
        public static double ConvertToLitersFromCubicCentimeters(this double cubicCentimeters) => VolumeConverter.ConvertToLitersFromCubicCentimeters(cubicCentimeters);
        public static double ConvertToMillilitersFromCubicCentimeters(this double cubicCentimeters) => VolumeConverter.ConvertToMillilitersFromCubicCentimeters(cubicCentimeters);
    }
}
