/*
 * Collects the limits used when validating settings: diluent, high-vacuum and rough-pump targets,
 * oven setpoint, cycle count, pressure safety cutoffs, and the high-vacuum on and off bounds.
 */
namespace TalreBex.Infrastructure.Constants
{
    internal static class ValidationConstants
    {
        public const double DILUENT_TARGET_MAX = 50;
        public const double DILUENT_TARGET_MIN = 0;
        public const int HIGH_VAC_TARGET_MAX = 2000;
        public const int HIGH_VAC_TARGET_MIN = 0;
        public const double ROUGH_PUMP_TARGET_MAX = 3;
        public const double ROUGH_PUMP_TARGET_MIN = 0;
        public const int OVEN_SETPOINT_MAX = 155;
        public const int OVEN_SETPOINT_MIN = 0;
        public const int TOTAL_CYCLES_MIN = 1;
        public const int MAX_OVEN_TEMP = 155;
        public const double HIGH_VACUUM_PUMP_PSIA_SAFETY_CUTOFF = 3;
        public const double MAX_PSIA_HI_VAC_STARTUP = 1;
        public const double MAX_SECONDS_ALLOWED_ABOVE_PRESSURE_CUTOFF = 5;

        /// <summary>
        /// The off and on ranges do not overlap: off runs from 50 to 140 and on from 150 to 300,
        /// which leaves a gap between 140 and 150.
        /// </summary>
        public const double HIGH_VAC_OFF_MIN = 50;
        public const double HIGH_VAC_OFF_MAX = 140;
        public const double HIGH_VAC_ON_MIN = 150;
        public const double HIGH_VAC_ON_MAX = 300;
    }
}
