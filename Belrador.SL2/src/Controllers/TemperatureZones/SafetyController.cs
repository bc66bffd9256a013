/*
 * Runs the heater-zone safety checks on each batch of readings and latches a trip when a fault
 * persists. Control first works out whether monitoring applies: readings must be non-empty, the
 * startup delay must have passed, safety must be enabled and not already tripped, the heater must
 * be at its allowed maximum power and above the monitoring threshold, and most readings must sit
 * well under the setpoint. That single flag then drives four checks: maximum temperature, minimum
 * temperature, minimum rise rate and rise-rate fluctuation. Each check keeps its own
 * consecutive-fault state and clears it whenever monitoring does not apply. SetIsSafetyTripped
 * reports a trip through the local event, the safety log and, only when the state changes, the
 * event aggregator.
 */
using Prism.Events;

using System;
using System.Collections.Generic;
using System.Linq;

using Belrador.Common.Collections;
using Belrador.Common.Utils;
using Belrador.Logging;
using Belrador.MVVM.Models.Base;
using Belrador.SL2.Interfaces;
using Belrador.SL2.Models;
using Belrador.SLX.Events;

namespace Belrador.SL2.Controllers.TemperatureZones
{
    /// <summary>
    /// SafetyTripped is implemented explicitly, so handlers can subscribe only through an
    /// INotifySafetyTripped reference.
    /// </summary>
    internal sealed class SafetyController : EventAggregatorBase, INotifySafetyTripped
    {
        /// <summary>
        /// Read only by CheckTotalProgress.
        /// </summary>
        private const double MAX_SECONDS_NO_PROGRESS = 2 * 60;
        /// <summary>
        /// Margin below the setpoint. A reading counts as "under setpoint" only when it is more
        /// than this many degrees below it.
        /// </summary>
        private const double WITHIN_SETPOINT_RANGE = 15;
        private const double INITIAL_DELAY_SECS = 8;
        /// <summary>
        /// Seconds represented by one fault count. It is used only to turn the rise-rate fault
        /// count into seconds for the log text.
        /// </summary>
        private const double UNICARD_COMM_CONVERT_COUNT_TO_SECONDS = .4;

        /// <summary>
        /// Holds the most recent rise rates for CheckRiseRateDelta. Its capacity of 80 sets how
        /// many consecutive monitored samples must build up before that check can trip.
        /// </summary>
        private readonly FixedConcurrentQueue<double> _HistoricalRiseRates = new FixedConcurrentQueue<double>(80);

        private double? _InitialReading;
        private DateTime? _InitialReadingTimeStamp;
        /// <summary>
        /// Counts consecutive faulty calls. Any non-faulty call, or any call where monitoring does
        /// not apply, sets the count back to zero.
        /// </summary>
        private int _MaxTempFaultCount;
        private int _MinRiseRateFaultCount;
        private int _MinTempFaultCount;
        private SafetyConfig _SafetyConfig;

        private readonly TemperatureZoneController _Controller;

        /// <summary>
        /// Starts on the first call to GetIsInitialDelay, not at construction.
        /// </summary>
        private readonly BelradorStopwatch _InitialDelayTimer = new BelradorStopwatch();

        /// <summary>
        /// Latches false once the delay has elapsed and never becomes true again.
        /// </summary>
        private bool _IsInitialDelay = true;

        /// <summary>
        /// These defaults last only until SetSafetyConfig replaces the whole config object.
        /// </summary>
        public SafetyController(IEventAggregator eventAggregator, TemperatureZoneController controller) : base(eventAggregator)
        {
            this._Controller = controller;
            this._SafetyConfig = new SafetyConfig(false);
            this._SafetyConfig.SetMaxFaultCount(5);
            this._SafetyConfig.SetMinRiseRate(2);
            this._MaxTempFaultCount = 0;
            this._MinTempFaultCount = 0;
            this._MinRiseRateFaultCount = 0;
            this.IsSafetyTripped = false;
        }

        event EventHandler<SafetyEventArgs> INotifySafetyTripped.SafetyTripped
        {
            add => this._SafetyTripped += value;
            remove => this._SafetyTripped -= value;
        }

        private event EventHandler<SafetyEventArgs> _SafetyTripped;

        #region Properties

        /// <summary>
        /// The properties below read through to whichever SafetyConfig was set last, so they change
        /// as soon as a new config is assigned.
        /// </summary>
        public bool IsSafetyEnabled => this._SafetyConfig.IsSafetyEnabled;

        public bool IsSafetyTripped { get; private set; }

        public int MaxFaultCount => this._SafetyConfig.MaxFaultCount;

        public double MaxRiseRateDelta => this._SafetyConfig.MaxRiseRateDelta;

        public int MaxRiseRateFaultCount => this._SafetyConfig.MaxRiseRateFaultCount;

        public double MaxTemperature => this._SafetyConfig.MaxTemperature;

        public double MinRiseRate => this._SafetyConfig.MinRiseRate;

        public double MinTemperature => this._SafetyConfig.MinTemperature;

        //--LogWriter
        public string SafetyLogFilePath => this._SafetyConfig.LogDirectory + "HeaterSafetyLog.txt";

        public bool VerboseDebugOutput => this._SafetyConfig.VerboseDebugOutput;

        //--LogWriter
        public string VerboseLogFilePath => $"{this._SafetyConfig.LogDirectory}Board{this._Controller.BoardNumber}{this._Controller.Name}SafetyLog.txt";

        public bool VerboseLogging => this._SafetyConfig.VerboseLogging;

        #endregion Properties

        #region Public Methods

        /// <summary>
        /// Clears the fault counts and the tripped flag. Because GetCanMonitor returns false while
        /// tripped, calling this is the only way shown here to resume monitoring after a trip.
        /// </summary>
        public void ResetSafety()
        {
            this._MaxTempFaultCount = 0;
            this._MinTempFaultCount = 0;
            this._MinRiseRateFaultCount = 0;

            this.SetIsSafetyTripped(false, string.Empty);
        }

        /// <summary>
        /// Returns true only when the tripped state actually flips. For example, calling with true
        /// while already tripped returns false.
        /// </summary>
        public bool SetIsSafetyTripped(bool value, string message)
        {
            var isSafetyTrippedIsChanging = value != this.IsSafetyTripped;
            this.IsSafetyTripped = value;

            var safetyArgs = new SafetyEventArgs(value, message, this._Controller.BoardNumber, this._Controller.Name);
            // The local event and the file log fire on every call, even when the value is
            // unchanged, which is why the log can repeat entries.
            this.RaiseSafetyTripped(safetyArgs);

            LogWriter.WriteToFile(this.SafetyLogFilePath, $"{DateTime.Now:MM/dd/yyyy HH:mm:ss.fff} - {safetyArgs}");

            // The aggregator event is published only on a real change, so a repeated trip does not
            // spread further.
            if (isSafetyTrippedIsChanging)
            {
                this.EventAggregator?.GetEvent<SafetyEvent>().Publish(safetyArgs);
            }

            return isSafetyTrippedIsChanging;
        }

        #endregion Public Methods

        #region Internal Methods

        /// <summary>
        /// Expects to be called repeatedly, once per batch of readings, because every fault counter
        /// advances by one per call.
        /// </summary>
        internal void Control(IEnumerable<double> readings)
        {
            // Computed once and shared by all four checks, so they all agree on whether this call
            // counts.
            var canMonitor = this.GetCanMonitor(readings);

            this.CheckMaxTemperature(canMonitor, readings);

            this.CheckMinTemperature(canMonitor, readings);

            this.CheckMinRiseRate(canMonitor, readings);

            this.CheckRiseRateDelta(canMonitor);
        }

        /// <summary>
        /// Replaces the config object as a whole, including the fault limits and enable flag that
        /// the constructor set.
        /// </summary>
        internal void SetSafetyConfig(SafetyConfig value)
        {
            this._SafetyConfig = value;
        }

        #endregion Internal Methods

        #region Private Methods

        /// <summary>
        /// A reading average equal to MaxTemperature already counts as a fault, because only a
        /// strictly lower average resets the count.
        /// </summary>
        private void CheckMaxTemperature(bool canMonitor, IEnumerable<double> readings)
        {
            if (!canMonitor)
            {
                this.ResetMaxTempFaultCount();
                return;
            }

            var average = readings.Average();

            if (average < this.MaxTemperature)
            {
                this.ResetMaxTempFaultCount();
                return;
            }

            // The cap keeps the counter from growing without bound while faults continue.
            if (this._MaxTempFaultCount < 10_000)
            {
                this._MaxTempFaultCount++;
            }

            if (this._MaxTempFaultCount > 0)
            {
                //Faults are occurring, do logging if selected.
                var outputString = $"[Bd {this._Controller.BoardNumber}][{this._Controller.Name}] {this._Controller.GetStatus("")} Power: {this._Controller.HeaterPower} Avg Temp: {average.ToString("N2")} Max Temp: {this.MaxTemperature.ToString()} Fault Cnt: {this._MaxTempFaultCount} Max Faults: {this.MaxFaultCount}";

                if (this.VerboseLogging)
                {
                    LogWriter.WriteToFile(this.VerboseLogFilePath, $"{DateTime.Now:MM/dd/yyyy HH:mm:ss.fff} - {outputString}");
                }
            }

            // Trips on the call after the limit is reached. With MaxFaultCount 5, the sixth
            // consecutive faulty call trips.
            if (this._MaxTempFaultCount > this.MaxFaultCount)
            {
                this.SetIsSafetyTripped(true, $"Max Temp Exceeded: {average.ToString("N0")} ({this.MaxTemperature.ToString("N0")})");
            }
        }

        /// <summary>
        /// Uses the controller's Rise value, not the readings, to decide whether there is a fault.
        /// The readings are used only in the trip message.
        /// </summary>
        private void CheckMinRiseRate(bool canMonitor, IEnumerable<double> readings)
        {
            if (!canMonitor)
            {
                this.ResetMinRiseRateFaultCount();
                return;
            }

            var rise = this._Controller.Rise;
            if (!rise.HasValue)
            {
                this.ResetMinRiseRateFaultCount();
                return;
            }

            // A rise equal to MinRiseRate is acceptable. Only a strictly lower rise counts as a
            // fault.
            if (rise.Value >= this.MinRiseRate)
            {
                this.ResetMinRiseRateFaultCount();
                return;
            }

            if (this._MinRiseRateFaultCount < 10_000)
            {
                this._MinRiseRateFaultCount++;
            }

            // The time figures are the count times 0.4 seconds. For example, a count of 25 is
            // reported as 10.0 secs.
            var output = $"[Bd {this._Controller.BoardNumber}][{this._Controller.Name}][{this._Controller.GetStatus("")} Power: {this._Controller.HeaterPower}] " +
                         $"[Rise Rate: {rise.Value}]" +
                         $"[Min Rise Rate: {this.MinRiseRate}]" +
                         $"[Time Under Min Rise Rate: {this.ConvertFailCountIntoTimeSpan(this._MinRiseRateFaultCount).TotalSeconds.ToString("N1")} secs] " +
                         $"[Max Time Allowed: {this.ConvertFailCountIntoTimeSpan(this.MaxRiseRateFaultCount).TotalSeconds.ToString("N1")} secs]";

            if (this.VerboseLogging)
            {
                LogWriter.WriteToFile(this.VerboseLogFilePath, $"{DateTime.Now:MM/dd/yyyy HH:mm:ss.fff} - {output}");
            }

            // The limit here is MaxRiseRateFaultCount, kept separate from the MaxFaultCount that
            // the temperature checks use.
            if (this._MinRiseRateFaultCount > this.MaxRiseRateFaultCount)
            {
                // The message shows the first and last reading of the batch.
                var firstReading = readings.FirstOrDefault();
                var lastReading = readings.LastOrDefault();
                this.SetIsSafetyTripped(true, $"Rise Rate too slow: {firstReading.ToString("N0")} ({lastReading.ToString("N0")})");
            }
        }

        private void CheckMinTemperature(bool canMonitor, IEnumerable<double> readings)
        {
            if (!canMonitor)
            {
                this.ResetMinTempFaultCount();
                return;
            }

            var average = readings.Average();

            if (average > this.MinTemperature)
            {
                this.ResetMinTempFaultCount();
                return;
            }

            if (this._MinTempFaultCount < 10_000)
            {
                this._MinTempFaultCount++;
            }

            if (this._MinTempFaultCount > 0)
            {
                //Faults are occuring, do logging if selected.
                var outputString = $"[Bd {this._Controller.BoardNumber}][{this._Controller.Name}] {this._Controller.GetStatus("")} Power: {this._Controller.HeaterPower} Avg Temp: {average.ToString("N2")} Min Temp: {this.MinTemperature.ToString()} Fault Cnt: {this._MinTempFaultCount} Max Faults: {this.MaxFaultCount}";

                if (this.VerboseLogging)
                {
                    LogWriter.WriteToFile(this.VerboseLogFilePath, $"{DateTime.Now:MM/dd/yyyy HH:mm:ss.fff} - {outputString}");
                }
            }

            if (this._MinTempFaultCount > this.MaxFaultCount)
            {
                this.SetIsSafetyTripped(true, $"Min Temp Exceeded: {average.ToString("N0")} ({this.MinTemperature.ToString("N0")})");
            }
        }

        /// <summary>
        /// Judges how erratic the rise rate is by averaging the absolute differences between
        /// consecutive stored rise rates.
        /// </summary>
        private void CheckRiseRateDelta(bool canMonitor)
        {
            if (!canMonitor)
            {
                this._HistoricalRiseRates.Clear();
                return;
            }

            if (!this._Controller.Rise.HasValue)
            {
                this._HistoricalRiseRates.Clear();
                return;
            }

            // Samples are added only on monitored calls that have a rise value. Any gap clears the
            // queue, so a full queue means an unbroken run of such calls.
            this._HistoricalRiseRates.Enqueue(this._Controller.Rise.Value);

            // No judgment is made until the queue reports full, which at capacity 80 means 80
            // samples.
            if (!this._HistoricalRiseRates.IsFull)
            {
                return;
            }

            // A full queue of 80 rates yields 79 differences. For example, rates alternating
            // between 2 and 5 give differences of 3 each, so the average is 3.
            double? last = null;
            var diffs = new List<double>();

            foreach (var item in this._HistoricalRiseRates)
            {
                if (last != null)
                {
                    diffs.Add(Math.Abs(item - last.Value));
                }

                last = item;
            }

            // Safe from the empty-sequence exception here, because a full queue always yields at
            // least one difference.
            var averageDiff = diffs.Average();

            var output = $"[Bd {this._Controller.BoardNumber}][{this._Controller.Name}] {this._Controller.GetStatus("")} Power: {this._Controller.HeaterPower} Avg Rise Rate Delta: {averageDiff.ToString("N2")} Max Rise Rate Delta: {this.MaxRiseRateDelta}";

            // Verbose logging is limited to averages above 1, to keep quiet periods out of the
            // log.
            if (averageDiff > 1 && this.VerboseLogging)
            {
                LogWriter.WriteToFile(this.VerboseLogFilePath, $"{DateTime.Now:MM/dd/yyyy HH:mm:ss.fff} - {output}");
            }

            // The trip uses a strict comparison, so an average exactly equal to MaxRiseRateDelta
            // does not trip.
            if (averageDiff > this.MaxRiseRateDelta)
            {
                this.SetIsSafetyTripped(true, "Large rise rate fluctuations detected, shutting down heater");
            }
        }

        // ReSharper disable once UnusedMember.Local
        private void CheckTotalProgress(bool canMonitor, IEnumerable<double> readings)
        {
            if (!canMonitor)
            {
                this._InitialReading = null;
                this._InitialReadingTimeStamp = null;
                return;
            }

            if (!this._InitialReading.HasValue || this._InitialReadingTimeStamp == null)
            {
                this._InitialReading = readings.Average();
                this._InitialReadingTimeStamp = DateTime.Now;
            }

            var average = readings.Average();
            var difference = average - this._InitialReading;
            var diffTime = DateTime.Now - this._InitialReadingTimeStamp.Value;

            if (difference < 10)
            {
                var output =
                    $"[Bd {this._Controller.BoardNumber}][{this._Controller.Name}] {this._Controller.GetStatus("")} Power: {this._Controller.HeaterPower} Initial Temp: {this._InitialReading.GetValueOrDefault().ToString("N2")} Current Temp: {average.ToString("N2")} Seconds No Progress: {diffTime.TotalSeconds.ToString("N0")}";

                if (this.VerboseLogging)
                {
                    LogWriter.WriteToFile(this.VerboseLogFilePath, DateTime.Now + " - " + output);
                }
            }

            if (diffTime.TotalSeconds > MAX_SECONDS_NO_PROGRESS)
            {
                this.SetIsSafetyTripped(true, $"No Progress Time Exceeded: {this._InitialReading.GetValueOrDefault().ToString("N0")} ({average.ToString("N0")})");
            }
        }

        /// <summary>
        /// Converts a fault count to a duration at 0.4 seconds per count, for display only.
        /// </summary>
        private TimeSpan ConvertFailCountIntoTimeSpan(int failCount)
        {
            return TimeSpan.FromSeconds(UNICARD_COMM_CONVERT_COUNT_TO_SECONDS * failCount);
        }

        /// <summary>
        /// Returns true when at least 75% of the readings are more than 15 degrees below the
        /// setpoint.
        /// </summary>
        private bool GetAreMajorityOfReadingsUnderSetpoint(IEnumerable<double> readings)
        {
            if (readings == null || !readings.Any())
            {
                return false;
            }

            // The cast to double prevents integer division. For example, with setpoint 200 the
            // cutoff is 185; readings 180, 184, 170 and 190 give 3/4 = 0.75, which returns true.
            var percentageBelowSetpoint = (double)readings.Count(q => q < this._Controller.Setpoint - WITHIN_SETPOINT_RANGE) / readings.Count();

            if (percentageBelowSetpoint >= .75)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// The order of the checks matters. The empty test comes first, so the checks that call
        /// Average never see an empty sequence, which would throw. It also means the startup delay
        /// timer starts only once non-empty readings arrive.
        /// </summary>
        private bool GetCanMonitor(IEnumerable<double> readings)
        {
            if (!readings.Any())
            {
                return false;
            }

            // During roughly the first 8 seconds after the delay timer starts, nothing is
            // monitored and every fault counter is reset.
            if (this.GetIsInitialDelay())
            {
                return false;
            }

            if (!this.IsSafetyEnabled)
            {
                return false;
            }

            if (this.IsSafetyTripped)
            {
                return false;
            }

            if (!this.GetIsHeaterAtFullAllowablePower())
            {
                return false;
            }

            if (this.GetIsPowerBelowMinMonitoringThreshold())
            {
                return false;
            }

            // Monitoring applies only while the zone is still well below its setpoint at full
            // power, which is where a lack of heating is detected.
            if (this.GetAreMajorityOfReadingsUnderSetpoint(readings))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Returns false when either the power or the maximum is zero, so a zone with no allowed
        /// power is never monitored.
        /// </summary>
        private bool GetIsHeaterAtFullAllowablePower()
        {
            if (this._Controller.HeaterPower == 0)
            {
                return false;
            }

            if (this._Controller.HeaterMax == 0)
            {
                return false;
            }

            // A heater power at or above HeaterMax counts as full power.
            if (this._Controller.HeaterPower < this._Controller.HeaterMax)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Polled on each call. The first call starts the stopwatch, and the delay ends on the
        /// first call after more than 8 seconds have elapsed.
        /// </summary>
        private bool GetIsInitialDelay()
        {
            if (!this._IsInitialDelay)
            {
                return false;
            }

            if (!this._InitialDelayTimer.IsRunning)
            {
                this._InitialDelayTimer.Start();
            }

            if (this._InitialDelayTimer.Elapsed.TotalSeconds > INITIAL_DELAY_SECS)
            {
                this._IsInitialDelay = false;
            }

            return this._IsInitialDelay;
        }

        /// <summary>
        /// A threshold of zero or less turns this test off. Otherwise, a power at or below the
        /// threshold blocks monitoring.
        /// </summary>
        private bool GetIsPowerBelowMinMonitoringThreshold()
        {
            if (this._SafetyConfig.MinMonitoringThreshold <= 0)
            {
                return false;
            }

            if (this._Controller.HeaterPower > this._SafetyConfig.MinMonitoringThreshold)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// The event is raised with a null sender, so handlers must take the board and zone from
        /// the event args.
        /// </summary>
        private void RaiseSafetyTripped(SafetyEventArgs safetyEventArgs)
        {
            this._SafetyTripped?.Invoke(null, safetyEventArgs);
        }

        private void ResetMaxTempFaultCount()
        {
            this._MaxTempFaultCount = 0;
        }

        private void ResetMinRiseRateFaultCount()
        {
            this._MinRiseRateFaultCount = 0;
        }

        private void ResetMinTempFaultCount()
        {
            this._MinTempFaultCount = 0;
        }

        #endregion Private Methods
    }
}
