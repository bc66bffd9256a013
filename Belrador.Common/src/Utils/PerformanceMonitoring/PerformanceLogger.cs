using System;
using System.Threading;

namespace Belrador.Common.Utils.PerformanceMonitoring
{
    /// <summary>
    /// Writes a line with CPU and available memory to a file at a fixed interval on a thread-pool
    /// timer.
    /// </summary>
    public sealed class PerformanceLogger : IDisposable
    {
        /// <summary>
        /// The counters are created along with the logger, so constructing it already costs counter
        /// setup even if logging never starts.
        /// </summary>
        private PerformanceMonitor _PerformanceMonitor = new PerformanceMonitor();
        private PerformanceLogHelper _PerformanceLogHelper;
        private Timer _PerformanceMonitorTmr;
        private bool _Working;
        private bool _Disposed = false;

        /// <summary>
        /// Initializes a new instance of the <see cref="PerformanceLogger"/> class.
        /// </summary>
        /// <param name="logPath">The log path.</param>
        public PerformanceLogger(string logPath)
        {
            // A null or blank path throws here, before the timer exists.
            _PerformanceLogHelper = new PerformanceLogHelper(logPath);
        }

        /// <summary>
        /// Starts the logging.
        /// </summary>
        /// <param name="dueTimeMS">The due time ms.</param>
        /// <param name="intervalMS">The interval ms.</param>
        public void StartLogging(int dueTimeMS, int intervalMS)
        {
            // The event is passed as timer state, but the callback never reads it.
            var autoEvent = new AutoResetEvent(false);
            // Calling StartLogging again replaces the timer reference without disposing the old
            // one, so both keep firing.
            _PerformanceMonitorTmr = new Timer(PerformanceMonitoringCallBack, autoEvent, dueTimeMS, intervalMS);
        }

        /// <summary>
        /// Performances the monitoring call back.
        /// </summary>
        /// <param name="state">The state.</param>
        private void PerformanceMonitoringCallBack(object state)
        {
            // This flag skips a tick while the previous write is still running; it is a plain
            // field, not an interlocked check.
            if (_Working)
            {
                //Already working, don't log again
                return;
            }
            _Working = true;
            // A value of -99 in either column means the counter read failed.
            var logLine = $"{DateTime.Now} - CPU%: {_PerformanceMonitor.GetTotalPercentProcessorTime():N1}% | Memory Available: {_PerformanceMonitor.GetAvailableMemoryMBytes()} MB";
            _PerformanceLogHelper.PrintOutToLog(logLine);
            // If writing the line threw, this reset would be skipped, but PrintOutToLog catches
            // its own exceptions.
            _Working = false;
        }

        /// <summary>
        /// Finalizes an instance of the <see cref="PerformanceLogger"/> class.
        /// </summary>
        ~PerformanceLogger()
        {
            // Finalizer calls Dispose(false)
            Dispose(false);
        }

        /// <summary>
        /// Performs application-defined tasks associated with freeing, releasing, or resetting unmanaged resources.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Releases unmanaged and - optionally - managed resources.
        /// </summary>
        /// <param name="disposing"><c>true</c> to release both managed and unmanaged resources; <c>false</c> to release only unmanaged resources.</param>
        private void Dispose(bool disposing)
        {
            // A second Dispose does nothing.
            if (_Disposed)
            {
                return;
            }

            // The finalizer path leaves the counters and timer to their own finalizers.
            if (disposing)
            {
                _PerformanceMonitor.Dispose();
                // The timer may be null when StartLogging was never called.
                _PerformanceMonitorTmr?.Dispose();
            }

            // Both the explicit and the finalizer path mark the logger as disposed.
            _Disposed = true;
        }
    }
}
