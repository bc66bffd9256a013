/*
 * Safety limits and logging options, exposed as read-only properties that change through Set
 * methods.
 */
namespace Belrador.SL2.Models
{
    public interface ISafetyConfig
    {
        bool IsSafetyEnabled { get; }

        double MaxTemperature { get; }

        double MinRiseRate { get; }

        double MinTemperature { get; }
        /// <summary>
        /// LogDirectory and the two verbose flags have no Set method here, so callers of this
        /// interface cannot change them.
        /// </summary>
        string LogDirectory { get; }
        double MaxRiseRateDelta { get; }
        int MaxRiseRateFaultCount { get; }
        bool VerboseDebugOutput { get; }
        bool VerboseLogging { get; }

        void SetIsSafetyEnabled(bool value);

        void SetMaxTemperature(double value);

        void SetMaxRiseRateFaultCount(int value);

        void SetMaxReadingDelta(double value);

        void SetMinRiseRate(double value);

        void SetMinTemperature(double value);
        int MaxFaultCount { get; }

        void SetMaxFaultCount(int value);
    }
}
