using System;
using System.Diagnostics;

namespace Belrador.Common.Utils.PerformanceMonitoring
{
    /// <summary>
    /// Wraps the system-wide processor and memory counters; creating it can throw when the
    /// performance counter categories are unavailable.
    /// </summary>
    public class PerformanceMonitor : IDisposable
    {
        /// <summary>
        /// A processor counter's first NextValue returns 0, so the first logged CPU reading is 0.
        /// </summary>
        private PerformanceCounter _CPUCounter = new PerformanceCounter("Processor", "% Processor Time", "_Total");
        private PerformanceCounter _MemCounter = new PerformanceCounter("Memory", "Available MBytes");
        /// <summary>
        /// Guards against a second Dispose releasing the counters again.
        /// </summary>
        private bool _Disposed = false;

        /// <summary>
        /// Gets the available memory m bytes.
        /// </summary>
        /// <returns></returns>
        public float GetAvailableMemoryMBytes()
        {
            try
            {
                // The available-memory counter reports whole megabytes.
                return _MemCounter.NextValue();
            }
            catch (Exception)
            {
            }
            // -99 marks a failed read; it cannot be a real reading.
            return -99;
        }

        /// <summary>
        /// Gets the total percent processor time.
        /// </summary>
        /// <returns></returns>
        public float GetTotalPercentProcessorTime()
        {
            try
            {
                // The value is computed since the previous NextValue call, so it depends on the
                // call interval.
                return _CPUCounter.NextValue();
            }
            catch (Exception)
            {
            }
            // Same sentinel as the memory read, so callers can test for -99 in both.
            return -99;
        }

        /// <summary>
        /// Finalizes an instance of the <see cref="PerformanceMonitor"/> class.
        /// </summary>
        ~PerformanceMonitor()
        {
            // Finalizer calls Dispose(false)
            Dispose(false);
        }

        /// <summary>
        /// Performs application-defined tasks associated with freeing, releasing, or resetting unmanaged resources.
        /// </summary>
        public void Dispose()
        {
            // Finalization is suppressed because the counters were released on this path.
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Releases unmanaged and - optionally - managed resources.
        /// </summary>
        /// <param name="disposing"><c>true</c> to release both managed and unmanaged resources; <c>false</c> to release only unmanaged resources.</param>
        private void Dispose(bool disposing)
        {
            // Repeated Dispose calls return here without touching the counters again.
            if (_Disposed)
            {
                return;
            }

            // The counters are managed objects and are released only on the explicit path.
            if (disposing)
            {
                _CPUCounter.Dispose();
                _MemCounter.Dispose();

            }

            // Set on both paths so the finalizer cannot run the release a second time.
            _Disposed = true;
        }
    }
}
