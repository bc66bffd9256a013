/*
 * Holds the safety limits for the heaters: temperatures, rise rates, fault counts, logging options
 * and a log directory. Three constructors fill it. One sets only the enabled flag and log
 * directory, one takes an explicit rise-rate fault count, and one derives that count from a time
 * span. The setters change single values afterwards, except LogDirectory, which is fixed once
 * constructed.
 */
using System;
using Belrador.SL2.Interfaces;

namespace Belrador.SL2.Models
{
    public class SafetyConfig : ISafetyConfig
    {
        /// <summary>
        /// The smallest rise-rate fault count that the time-span constructor will produce.
        /// </summary>
        private const int DEFAULT_MAX_RISE_RATE_FAIL_COUNT = 40;
        /// <summary>
        /// Milliseconds per communication cycle, used to turn a time span into a cycle count.
        /// </summary>
        private const double UNICARD_COMM_CYCLE = 400;
        /// <summary>
        /// Every other limit keeps its type default here, so MaxTemperature and
        /// MaxRiseRateFaultCount are 0 and the verbose flags are false.
        /// </summary>
        public SafetyConfig(bool isSafetyEnabled)
        {
            IsSafetyEnabled = isSafetyEnabled;
            LogDirectory = @"C:\SmartLabs\Data\ErrorLogs\";
        }

        /// <summary>
        /// Differs from the next constructor by defaulting MinMonitoringThreshold to 30 instead of
        /// 0.
        /// </summary>
        public SafetyConfig(
            bool isSafetyEnabled,
            double minTemperature,
            double maxTemperature,
            TimeSpan maxTimeAllowedUnderMinRiseRate,
            double minRiseRate = 2.0,
            int maxFaultCount = 5,
            double maxRiseRateDelta = 3.75,
            bool verboseDebugOutput = false,
            bool verboseLogging = true,
            string logDirectory = @"C:\SmartLabs\Data\ErrorLogs\",
            byte minMonitoringThreshold = 30)
        {
            IsSafetyEnabled = isSafetyEnabled;
            MinTemperature = minTemperature;
            MaxTemperature = maxTemperature;
            MinRiseRate = minRiseRate;
            MaxFaultCount = maxFaultCount;
            MaxRiseRateDelta = maxRiseRateDelta;
            MaxRiseRateFaultCount = ConvertTimeSpanIntoFailCount(maxTimeAllowedUnderMinRiseRate, DEFAULT_MAX_RISE_RATE_FAIL_COUNT);
            VerboseDebugOutput = verboseDebugOutput;
            VerboseLogging = verboseLogging;
            LogDirectory = logDirectory;
            MinMonitoringThreshold = minMonitoringThreshold;
        }

        public SafetyConfig(
            bool isSafetyEnabled,
            double minTemperature,
            double maxTemperature,
            double minRiseRate = 2.0,
            int maxFaultCount = 5,
            int maxRiseRateFaultCount = DEFAULT_MAX_RISE_RATE_FAIL_COUNT,
            double maxRiseRateDelta = 3.75,
            bool verboseDebugOutput = false,
            bool verboseLogging = true,
            string logDirectory = @"C:\SmartLabs\Data\ErrorLogs\",
            byte minMonitoringThreshold = 0)
        {
            IsSafetyEnabled = isSafetyEnabled;
            MinTemperature = minTemperature;
            MaxTemperature = maxTemperature;
            MinRiseRate = minRiseRate;
            MaxFaultCount = maxFaultCount;
            MaxRiseRateDelta = maxRiseRateDelta;
            MaxRiseRateFaultCount = maxRiseRateFaultCount;
            VerboseDebugOutput = verboseDebugOutput;
            VerboseLogging = verboseLogging;
            LogDirectory = logDirectory;
            MinMonitoringThreshold = minMonitoringThreshold;
        }

        public bool IsSafetyEnabled { get; private set; }

        public string LogDirectory { get; }

        public int MaxFaultCount { get; private set; }

        public double MaxRiseRateDelta { get; private set; }

        public int MaxRiseRateFaultCount { get; private set; }

        public double MaxTemperature { get; private set; }

        public byte MinMonitoringThreshold { get; private set; }

        public double MinRiseRate { get; private set; }

        public double MinTemperature { get; private set; }

        public bool VerboseDebugOutput { get; private set; }

        public bool VerboseLogging { get; private set; }

        public void SetIsSafetyEnabled(bool value)
        {
            IsSafetyEnabled = value;
        }

        public void SetMaxFaultCount(int value)
        {
            MaxFaultCount = value;
        }

        /// <summary>
        /// This is the only setter that changes MaxRiseRateDelta.
        /// </summary>
        public void SetMaxReadingDelta(double value)
        {
            MaxRiseRateDelta = value;
        }

        public void SetMaxRiseRateFaultCount(int value)
        {
            MaxRiseRateFaultCount = value;
        }

        public void SetMaxTemperature(double value)
        {
            MaxTemperature = value;
        }

        public void SetMinMonitoringThreshold(byte value)
        {
            MinMonitoringThreshold = value;
        }

        public void SetMinRiseRate(double value)
        {
            MinRiseRate = value;
        }

        public void SetMinTemperature(double value)
        {
            MinTemperature = value;
        }

        /// <summary>
        /// Counts the communication cycles in the span and raises the result to at least
        /// defaultValue. For example, 30 s gives 30000 / 400 = 75, while 10 s gives 25, which
        /// becomes 40. Convert.ToInt32 rounds halves to the nearest even number, so 12.5 becomes
        /// 12. A span too large for an int throws OverflowException.
        /// </summary>
        int ConvertTimeSpanIntoFailCount(TimeSpan timeSpan, int defaultValue)
        {
            var riseRateFaultCount = Convert.ToInt32(timeSpan.TotalMilliseconds / UNICARD_COMM_CYCLE);
            if (riseRateFaultCount < defaultValue)
            {
                riseRateFaultCount = defaultValue;
            }
            return riseRateFaultCount;
        }
    }
}
