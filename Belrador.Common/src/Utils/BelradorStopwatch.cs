using System;

namespace Belrador.Common.Utils
{   /// <summary>
    /// A custom Stopwatch.
    /// This class exists because the system Stopwatch has poor paused (aggregate) timing 
    /// and doesn't support DateTimeOffset (without extension)
    /// </summary>
    public sealed class BelradorStopwatch
    {
        #region Properties

        /// <summary>
        /// Gets the Period of time since the Start of the timer 
        /// (if it's still running, it's Since the Current Time, otherwise it's Since the StopTime.
        /// </summary>
        public TimeSpan Elapsed
        {
            // Elapsed covers only the current run since the last Start; time from earlier runs is
            // counted in TotalElapsed.
            get
            {
                //If Time Period hasn't started then No Elapsed time yet
                if (!StartTime.HasValue)
                {
                    // Before the first Start, and after Reset, the elapsed time is zero.
                    return TimeSpan.Zero;
                }

                // Otherwise, since Start or if Stopped, since Stopped
                if (IsRunning)
                {
                    // The null fallback never applies here, because IsRunning already requires a
                    // StartTime.
                    return DateTimeOffset.UtcNow.Subtract(StartTime ?? DateTimeOffset.UtcNow);
                }
                // After Stop, this is the fixed span from the last Start to the Stop.
                return (StopTime ?? DateTimeOffset.UtcNow).Subtract(StartTime ?? DateTimeOffset.UtcNow);
            }
        }

        /// <summary>
        /// Gets a value indicating whether this timer is running.
        /// </summary>
        public bool IsRunning
        {
            // Stop never clears StartTime, so a stopped timer stays out of this state until Start
            // is called again.
            get
            {
                //Started but not Stopped
                return StartTime.HasValue && !StopTime.HasValue;
            }
        }

        /// <summary>
        /// Gets the Start Time of the timer, null if not started
        /// </summary>
        public DateTimeOffset? StartTime { get; private set; }

        /// <summary>
        /// Gets the Stop Time of the timer, null if not stopped 
        /// (if this is non-null, it can be reset with Restart or Start or Aggregate with Resume)
        /// </summary>
        public DateTimeOffset? StopTime { get; private set; }

        /// <summary>
        /// Gets the TotalElapsed Time of the timer; 
        /// this property takes into account RESUMEs and PAUSES 
        /// (Note: can't have RESUMEs without PAUSES)
        /// </summary>
        public TimeSpan TotalElapsed
        {
            // Example: run 10 s, Stop, then Start and run 5 s more; this returns 15 s while
            // running.
            get
            {
                //Running (or Resumed), so still counting time
                if (IsRunning)
                {
                    double currentTimeSecs = Elapsed.TotalSeconds;
                    // The current run is added only while running, because Stop already folded it
                    // into the aggregate.
                    return TimeSpan.FromSeconds(_ElapsedSecsAggregate + currentTimeSecs);
                }
                //Not Running or Resumed, so won't count time, only what was accumulated
                return TimeSpan.FromSeconds(_ElapsedSecsAggregate);
            }
        }

        #endregion Properties

        /// <summary>
        /// This holds the Time accumulated in Seconds. Note, add this value to the Elapsed property (if IsRunning is true) 
        /// to get the total Elapsed Time
        /// </summary>
        private double _ElapsedSecsAggregate;

        /// <summary>
        /// These methods exposes the public Methods
        /// </summary>
        #region Methods

        /// <summary>
        /// This method clears the timer and aggregated time 
        /// NOTE: Call Start() to Resume counting the Elapsed Time
        /// </summary>
        public void Reset()
        {
            // Clearing both times makes IsRunning false and Elapsed zero until the next Start.
            StartTime = null;
            StopTime = null;
            // Without clearing the aggregate, TotalElapsed would carry time over into a new
            // session.
            _ElapsedSecsAggregate = 0;
        }

        /// <summary>
        /// Resets the Timer back, then Starts the timer.
        /// This is Used to avoid the double call to Start/Stop for Resetting/Starting.
        /// </summary>
        public void Restart()
        {
            // Reset must run before Start, otherwise the earlier aggregate would survive the
            // restart.
            Reset();
            Start();
        }


        /// <summary>
        /// Starts the timer if it isn't already Running.
        /// </summary>
        public void RestartIfNotRunning()
        {
            // Unlike StartIfNotRunning, this also discards the accumulated total whenever the
            // timer is not running.
            if (!IsRunning)
            {
                Restart();
            }
        }


        /// <summary>
        /// Starts the timer, clears the previous Stop Time (if it existed)
        /// </summary>
        public void Start()
        {
            // Start keeps the aggregate, so calling it after Stop resumes counting toward
            // TotalElapsed.
            StartTime = DateTimeOffset.UtcNow;
            StopTime = null;
        }

        /// <summary>
        /// Starts the timer if the timer isn't already running
        /// </summary>
        public void StartIfNotRunning()
        {
            if (!IsRunning)
            {
                Start();
            }
        }


        /// <summary>
        /// Stops the timer at the current point in time
        /// </summary>
        public void Stop()
        {
            // A timer that is not running has its run counted already, so a second Stop without
            // an intervening Start leaves the stop time and the aggregate as they are.
            if (!IsRunning)
            {
                return;
            }
            // StopTime must be set before Elapsed is read, so the run is measured up to this
            // moment.
            StopTime = DateTimeOffset.UtcNow;
            _ElapsedSecsAggregate += Elapsed.TotalSeconds;
        }
        #endregion Methods
    }
}
