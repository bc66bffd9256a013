/*
 * Turns a fixed start time into up-time events: each UpdateUpTime call publishes the time elapsed
 * since then, and Dispose only stops further publishing.
 */
using System;
using Belrador.Common.Modules.ApplicationStatus.Events;
using Prism.Events;

namespace Belrador.Common.Modules.ApplicationStatus.Publishers
{
    /// <summary>
    /// Publishes the time since the start time each time it is updated; nothing after Dispose.
    /// </summary>
    public sealed class ApplicationUpTimePublisher : IDisposable
    {
        #region Private Fields

        private readonly IEventAggregator _EventAggregator;
        private readonly DateTime _StartTime;
        /// <summary>
        /// Set once by Dispose; there is nothing to unsubscribe or release, so disposing twice does
        /// no harm.
        /// </summary>
        private bool _Disposed;

        #endregion Private Fields

        #region Constructor

        public ApplicationUpTimePublisher(IEventAggregator eventAggregator, DateTime startTime)
        {
            _EventAggregator = eventAggregator;
            _StartTime = startTime;
        }

        #endregion Constructor

        #region Public Methods

        public void UpdateUpTime()
        {
            if (_Disposed) { return; }
            // Measured against local DateTime.Now on each call and not cached, so how often the
            // caller updates sets how often the status bar changes.
            _EventAggregator?.GetEvent<ApplicationUpTimeChangedEvent>().Publish(new ApplicationUpTimeChangedEventArgs(DateTime.Now - _StartTime));
        }

        public void Dispose() => _Disposed = true;

        #endregion Public Methods
    }
}
