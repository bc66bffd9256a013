/*
 * Checks the unit converters against known quantities, the gauge/absolute pressure conversion, and
 * how pressures are rounded for display. Conversions maps a text key to each converter, so one
 * theory can drive all of them from its inline rows. The rounding test switches the thread to the
 * invariant culture and restores it afterwards, so the expected strings can always use a dot as
 * the decimal separator.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Threading;
using Belrador.Common.Enums;
using Belrador.Common.Functions.Scientific;
using Xunit;

namespace Belrador.Tests.Common
{
    public class UnitConversionTests
    {
        /// <summary>
        /// The keys are "from-&gt;to" labels used only by the rows of Converts_known_quantities. A
        /// row whose key is missing here makes the indexer throw KeyNotFoundException and fails
        /// that row. Each method group must take one double and return one double to convert to
        /// Func&lt;double, double&gt;.
        /// </summary>
        private static readonly Dictionary<string, Func<double, double>> Conversions = new Dictionary<string, Func<double, double>>
        {
            ["psi->inHg"] = PressureConverter.ConvertToInchHgFromPsi,
            ["psi->kPa"] = PressureConverter.ConvertToKiloPascalFromPsi,
            ["psi->mbar"] = PressureConverter.ConvertToMillibarFromPsi,
            ["psi->mmHg"] = PressureConverter.ConvertToMillimeterHgFromPsi,
            ["psi->torr"] = PressureConverter.ConvertToTorrFromPsi,
            ["inHg->psi"] = PressureConverter.ConvertToPsiFromInchHg,
            ["kPa->psi"] = PressureConverter.ConvertToPsiFromKiloPascal,
            ["mbar->psi"] = PressureConverter.ConvertToPsiFromMillibar,
            ["mmHg->psi"] = PressureConverter.ConvertToPsiFromMillimeterHg,
            ["torr->psi"] = PressureConverter.ConvertToPsiFromTorr,
            ["L->cc"] = VolumeConverter.ConvertToCubicCentimeterFromLiters,
            ["cc->L"] = VolumeConverter.ConvertToLitersFromCubicCentimeters,
            ["mL->cc"] = VolumeConverter.ConvertToCubicCentimeterFromMilliliters,
            ["cc->mL"] = VolumeConverter.ConvertToMillilitersFromCubicCentimeters,
            ["m->ft"] = LengthConverter.ConvertToFeetFromMeters,
            ["ft->m"] = LengthConverter.ConvertToMetersFromFeet,
            ["min->day"] = TimeConverter.ConvertToDaysFromMinutes,
            ["day->min"] = TimeConverter.ConvertToMinutesFromDays,
            ["min->h"] = TimeConverter.ConvertToHoursFromMinutes,
            ["h->min"] = TimeConverter.ConvertToMinutesFromHours,
        };

        /// <summary>
        /// One standard atmosphere (14.696 psi) in every pressure unit, and known volume, length and
        /// time quantities.
        /// </summary>
        [Theory]
        [InlineData("psi->inHg", 14.696, 29.921, 0.001)]
        [InlineData("psi->kPa", 14.696, 101.325, 0.001)]
        [InlineData("psi->mbar", 14.696, 1013.25, 0.01)]
        [InlineData("psi->mmHg", 14.696, 760.0, 0.01)]
        [InlineData("psi->torr", 14.696, 760.0, 0.01)]
        [InlineData("inHg->psi", 29.921, 14.696, 0.001)]
        [InlineData("kPa->psi", 101.325, 14.696, 0.001)]
        [InlineData("mbar->psi", 1013.25, 14.696, 0.001)]
        [InlineData("mmHg->psi", 760.0, 14.696, 0.001)]
        [InlineData("torr->psi", 760.0, 14.696, 0.001)]
        [InlineData("L->cc", 1.5, 1500, 1e-9)]
        [InlineData("cc->L", 1500, 1.5, 1e-9)]
        [InlineData("mL->cc", 6, 6, 1e-9)]
        [InlineData("cc->mL", 6, 6, 1e-9)]
        [InlineData("m->ft", 1000, 3280.8, 1e-9)]
        [InlineData("ft->m", 3280.8, 1000, 1e-9)]
        [InlineData("min->day", 2880, 2, 1e-9)]
        [InlineData("day->min", 1.5, 2160, 1e-9)]
        [InlineData("min->h", 90, 1.5, 1e-9)]
        [InlineData("h->min", 2.5, 150, 1e-9)]
        public void Converts_known_quantities(string conversion, double input, double expected, double tolerance)
        {
            // A per-row tolerance is used instead of Equal with a digit count because the rows
            // differ in precision. Pressure rows compare against rounded standard-atmosphere
            // figures, for example 14.696 psi against 29.921 inHg within 0.001. Exact ratios such
            // as 1.5 L to 1500 cc use 1e-9.
            Assert.InRange(Conversions[conversion](input), expected - tolerance, expected + tolerance);
        }

        /// <summary>
        /// Worked numbers: 2 psig plus 14.696 gives 16.696 psia, and 10 psia minus 14.696 gives
        /// -4.696 psig, so absolute readings below the atmosphere come out as negative gauge
        /// values. Both expectations hold only if SEA_LEVEL_PSIA is 14.696, and they must match to
        /// nine decimals.
        /// </summary>
        [Fact]
        public void Gauge_and_absolute_pressure_differ_by_the_atmosphere()
        {
            Assert.Equal(16.696, PressureConverter.ConvertToAbsoluteFromGauge(2, PressureConverter.SEA_LEVEL_PSIA), 9);
            Assert.Equal(-4.696, PressureConverter.ConvertToGaugeFromAbsoute(10, PressureConverter.SEA_LEVEL_PSIA), 9);
        }

        /// <summary>
        /// Decimals follow the size of the value: psi and inHg keep two at or below 1, the others
        /// drop them from 10 up; negative values format like positive ones.
        /// </summary>
        [Theory]
        [InlineData(PressureUnitOfMeasure.Psi, 5.678, "5.7")]
        [InlineData(PressureUnitOfMeasure.Psi, 1.0, "1.00")]
        [InlineData(PressureUnitOfMeasure.InHg, -0.456, "-0.46")]
        [InlineData(PressureUnitOfMeasure.Torr, 12.3, "12")]
        [InlineData(PressureUnitOfMeasure.KPa, 9.96, "10.0")]
        public void Display_value_is_rounded_by_unit_and_size(PressureUnitOfMeasure unit, double pressure, string expected)
        {
            // The current culture is saved first so it can be put back once the assertion has run.
            var culture = Thread.CurrentThread.CurrentCulture;
            Thread.CurrentThread.CurrentCulture = CultureInfo.InvariantCulture;
            try
            {
                // The KPa row shows the size check works on the unrounded value: 9.96 is below 10,
                // so one decimal is kept, and it prints "10.0" although the rounded value reaches
                // 10.
                Assert.Equal(expected, PressureConverter.RoundDisplayValue(pressure, unit));
            }
            finally
            {
                // Restoring in finally keeps a failing assertion from leaving the invariant
                // culture on the xUnit worker thread for the tests that run on it next.
                Thread.CurrentThread.CurrentCulture = culture;
            }
        }
    }
}
