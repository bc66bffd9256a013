/*
 * Defines the bounds and thresholds for leak-check settings: target ranges for high vacuum and
 * rough pump, minimum pressure change rates, drift limits and the allowed hold durations.
 */
namespace TalreBex.Constants
{
    public static class LeakCheckConstants
    {
        public const int HIGH_VAC_TARGET_MAX = 2000;
        public const int HIGH_VAC_TARGET_MIN = 0;
        public const double MINIMUM_MTORR = 50;
        /// <summary>
        /// The two rate minimums are per minute, one in mTorr and one in psia, matching the units
        /// named in the target constants.
        /// </summary>
        public const double MINIMUM_MTORR_CHANGE_PER_MINUTE = 20;
        public const double MINIMUM_PSIA_CHANGE_PER_MINUTE = 0.04;
        public const double ROUGH_PUMP_TARGET_MAX = 3;
        public const double ROUGH_PUMP_TARGET_MIN = 0;
        public const int MTORR_DRIFT_MAX = 2000;
        public const int MTORR_DRIFT_MIN = 1;
        public const double PORT_OPEN_LEAK_THRESHOLD_PSIA = 10;
        /// <summary>
        /// The hold duration must lie between 0.2 and 999.
        /// </summary>
        public const double HOLD_VACUUM_DURATION_MIN = 0.2;
        public const double HOLD_VACUUM_DURATION_MAX = 999;
    }
}
