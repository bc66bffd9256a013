using System;
using System.Linq;

namespace Belrador.Common.Functions.Scientific
{
    public static class AtmosphericPressure
    {
        private const float EARTH_RADIUS_KM = 6356.766f;

        /// <summary>
        /// Get the standard atmosphere pressure in pascals from the standard atmosphere table.  This decimal places for this return value appear to be 
        /// correct up to 3.  However he source this method is based upon lists the pressure as a float which has less precision than a double.
        /// It's suggested that you round all values to 3 decimal places.
        /// </summary>
        /// <param name="altitudeMeters">The altitude in meters.</param>
        /// <returns></returns>
        public static float GetStandardPressureInPascals(float altitudeMeters)
        {
            // The source code the algorithm was converted from lists all of these values as floats which means they have
            //  have limited precision.  Declaring the fuction as a double did not seem to increase precision.
            //  Ultimately you'll need to round any value for display as it can
            //  offer more precision than the actual decision.

            float geopotHeight = GetGeopotential(altitudeMeters / 1000.0f); // Convert meters to km for the alorithm.
            // Temperature comes from the same geopotential height, so both band tables must keep
            // identical breakpoints or a height would pick a formula for one layer and a
            // temperature for another.
            float newTemperature = GetStandardTemperature(geopotHeight);

            // Bands are tested in rising order and each returns, so every check only needs its
            // upper bound; reordering them would send heights to the wrong layer.
            if (geopotHeight <= 11.0f)
            {
                // Rising-temperature and falling-temperature layers use a power of the temperature
                // ratio, while constant-temperature layers use an exponential in height above the
                // layer base.
                return (101325.0f * System.Convert.ToSingle(Math.Pow(288.15f / newTemperature, 
                                                                     -5.255877f)));
            }

            if (geopotHeight <= 20.0f)
            {
                // Isothermal layer from 11 to 20 km; the base pressure is what the layer below
                // yields at 11 km, so the curve stays continuous.
                return (22632.06f * Convert.ToSingle(Math.Exp(-0.1577f * (geopotHeight - 11.0f))));
            } 
            
            if (geopotHeight <= 32.0f)
            {
                return (5474.889f * Convert.ToSingle(Math.Pow(216.65f / newTemperature, 
                                                                                      34.16319f)));
            } 
            
            if (geopotHeight <= 47.0f)
            {
                return (868.0187f * System.Convert.ToSingle(Math.Pow(228.65f / newTemperature,
                                                                                              12.2011f)));
            } 
            
            if (geopotHeight <= 51.0f)
            {
                return (110.9063f * System.Convert.ToSingle(Math.Exp(-0.1262f * (geopotHeight - 47.0f))));
            } 
            
            if (geopotHeight <= 71.0f)
            {
                return (66.93887f * System.Convert.ToSingle(Math.Pow(270.65f / newTemperature,
                                                                                              -12.2011f)));
            } 
            // This bound is compared as a double while the others are float literals.
            if (geopotHeight <= 84.85)
            {
                return (3.95642f * System.Convert.ToSingle(Math.Pow(214.65f / newTemperature,
                                                                                             -17.0816f)));
            }

            // There are no values specified beyond 84.85km.
            throw new Exception("Altitude must be less than 86 km.");
        }

        /// <summary>
        /// Feet become meters, meters give pascals, pascals divided by 1000 give kPa, and kPa
        /// become psia. For example 0 ft gives 101325 Pa, about 101.325 kPa, about 14.70 psia.
        /// </summary>
        public static double GetStandardPressureInPsia(double altitudeFeet)
        {
            return PressureConverter.ConvertToPsiFromKiloPascal(
                    GetStandardPressureInPascals(Convert.ToSingle(LengthConverter.ConvertToMetersFromFeet(
                                                                    Convert.ToSingle(altitudeFeet)))) / 1000.0
                                                               );
        }

        /// <summary>
        /// Get the Geopotential based upon the intakke altitude.
        /// </summary>
        /// <param name="altitudeKm"></param>
        /// <returns></returns>
        private static float GetGeopotential(float altitudeKm)
        {
            // Geometric altitude becomes geopotential height, h = r*z/(r+z). For example 10 km
            // gives about 9.984 km.
            return (EARTH_RADIUS_KM * altitudeKm) / (EARTH_RADIUS_KM + altitudeKm);
        }

        /// <summary>
        /// Get the standard temperature based upon the intake geopotential.
        /// </summary>
        /// <param name="geopotHeight"></param>
        /// <returns></returns>
        private static float GetStandardTemperature(float geopotHeight)
        {
            // Each band is linear in height and matches its neighbour at the boundary. For example
            // at 11 km, 288.15 - 6.5*11 = 216.65 K.
            if (geopotHeight <= 11.0f)
            {
                return 288.15f - 6.5f * geopotHeight;
            }

            if (geopotHeight <= 20.0f)
            {
                return 216.65f;
            }

            if(geopotHeight <= 32.0f)
            {
                return 196.65f + geopotHeight;
            }

            if(geopotHeight <= 47.0f)
            {
                return 228.65f + 2.8f * (geopotHeight - 32.0f);
            }

            if(geopotHeight <= 51.0f)
            {
                return 270.65f;
            }

            if(geopotHeight <= 71.0f)
            {
                return 270.65f - 2.8f * (geopotHeight - 51.0f);
            }

            if(geopotHeight <= 84.85)
            {
                return 214.65f - 2.0f * (geopotHeight - 71.0f);
            }

            // Heights above the last band have no table entry, so the caller gets an exception
            // rather than an extrapolated value.
            throw new Exception("geopotential height must be less than 84.85 km.");
        }
    }
}
