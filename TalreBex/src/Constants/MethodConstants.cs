/*
 * Sets the allowed ranges for method settings as MIN/MAX constant pairs: oven setpoint, diluent,
 * high-vacuum and rough-pump targets, plus the cycle count.
 */
namespace TalreBex.Constants
{
    public static class MethodConstants
    {
        /// <summary>
        /// Cycles have only a minimum here, so no upper limit comes from this class.
        /// </summary>
        public const int TOTAL_CYCLES_MIN = 1;
        public const int OVEN_SETPOINT_MAX = 155;
        public const int OVEN_SETPOINT_MIN = 0;
        public const double DILUENT_TARGET_MIN = 0;
        public const double DILUENT_TARGET_MAX = 50;
        public const int HIGH_VAC_TARGET_MAX = 2000;
        public const int HIGH_VAC_TARGET_MIN = 0;
        public const double ROUGH_PUMP_TARGET_MAX = 3;
        public const double ROUGH_PUMP_TARGET_MIN = 0;
    }
}
