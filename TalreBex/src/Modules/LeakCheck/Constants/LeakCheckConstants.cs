/*
 * Fixed limits for leak checking: pressure floors and minimum change rates in mTorr and psia, the
 * allowed mTorr drift range and the hold-vacuum duration range.
 */
namespace TalreBex.Modules.LeakCheck.Constants
{
    public static class LeakCheckConstants
    {
        public const double MINIMUM_MTORR = 50;
        public const double MINIMUM_MTORR_CHANGE_PER_MINUTE = 20;
        public const int MTORR_DRIFT_MAX = 2000;
        public const int MTORR_DRIFT_MIN = 1;
        public const double MINIMUM_PSIA_CHANGE_PER_MINUTE = .04;
        public const double PORT_OPEN_LEAK_THRESHOLD_PSIA = 10;
        public const double HOLD_VACUUM_DURATION_MIN = 0.2;
        public const double HOLD_VACUUM_DURATION_MAX = 999;
    }
}
