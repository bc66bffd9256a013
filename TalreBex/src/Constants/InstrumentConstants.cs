/*
 * Holds instrument-wide safety limits as compile-time constants: a pressure cutoff for the
 * high-vacuum pump, a maximum oven temperature, a time allowed above the cutoff, a startup
 * pressure limit and a minimum delay between steps.
 */
namespace TalreBex.Constants
{
    public static class InstrumentConstants
    {
        public const double HIGH_VACUUM_PUMP_PSIA_SAFETY_CUTOFF = 3;
        public const int MAX_OVEN_TEMP = 155;
        public const double MAX_SECONDS_ALLOWED_ABOVE_PRESSURE_CUTOFF = 5;
        public const double MAX_PSIA_HI_VAC_STARTUP = 1;
        public const double MIN_DELAY_BETWEEN_STEPS_SECS = 2;
    }
}
