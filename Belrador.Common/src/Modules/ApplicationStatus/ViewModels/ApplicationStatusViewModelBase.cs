using System;
using Belrador.Common.Helpers.Strings;
using Belrador.Common.Infrastructure.UILogger.Events;
using Belrador.Common.Modules.ApplicationStatus.Events;
using Belrador.MVVM.ViewModels.Base;
using Prism.Events;

namespace Belrador.Common.Modules.ApplicationStatus.ViewModels
{
    /// <summary>
    /// Status bar state fed by the process status events: the elapsed time of the running step, the
    /// latest status and error messages, and the application up-time.
    /// </summary>
    public abstract class ApplicationStatusViewModelBase : BelradorViewModelBase, IDisposable
    {
        #region Private Fields

        private string _Elapsed;
        private string _Error;
        private string _Status;
        private string _UpTime;
        private bool _Disposed;

        #endregion Private Fields

        #region Constructors

        /// <summary>
        /// Design time: nothing is subscribed.
        /// </summary>
        protected ApplicationStatusViewModelBase()
        {
        }

        protected ApplicationStatusViewModelBase(IEventAggregator eventAggregator)
            : base(eventAggregator)
        {
            if (IsDesignTime) { return; }

            EventAggregator?.GetEvent<ProcessElapsedChangedEvent>().Subscribe(OnElapsedChanged);
            EventAggregator?.GetEvent<ProcessStatusChangedEvent>().Subscribe(OnStatusChanged);
            EventAggregator?.GetEvent<ProcessErrorChangedEvent>().Subscribe(OnErrorChanged);
            EventAggregator?.GetEvent<ApplicationUpTimeChangedEvent>().Subscribe(OnUpTimeChanged);
        }

        #endregion Constructors

        #region Properties

        /// <summary>
        /// Elapsed time of the running step as hh:mm:ss.
        /// </summary>
        public string Elapsed
        {
            get => _Elapsed;
            private set => SetProperty(ref _Elapsed, value);
        }

        /// <summary>
        /// Latest status message of a process.
        /// </summary>
        public string Status
        {
            get => _Status;
            private set => SetProperty(ref _Status, value);
        }

        /// <summary>
        /// Latest error message of a process; empty once cleared.
        /// </summary>
        public string Error
        {
            get => _Error;
            private set => SetProperty(ref _Error, value);
        }

        /// <summary>
        /// Time since the application started as hh:mm:ss.
        /// </summary>
        public string UpTime
        {
            get => _UpTime;
            private set => SetProperty(ref _UpTime, value);
        }

        #endregion Properties

        #region Private Methods

        private void OnElapsedChanged(ProcessElapsedChangedEventArgs e) => Elapsed = TimeSpanStrings.ToTimeString(e.Value);

        private void OnStatusChanged(ProcessStatusChangedEventArgs e) => Status = e.Value;

        private void OnErrorChanged(ProcessErrorChangedEventArgs e) => Error = e.Value;

        private void OnUpTimeChanged(ApplicationUpTimeChangedEventArgs e) => UpTime = TimeSpanStrings.ToTimeString(e.Value);

        #endregion Private Methods

        #region IDisposable

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Unsubscribes from the status events.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (_Disposed) { return; }

            if (disposing)
            {
                EventAggregator?.GetEvent<ProcessElapsedChangedEvent>().Unsubscribe(OnElapsedChanged);
                EventAggregator?.GetEvent<ProcessStatusChangedEvent>().Unsubscribe(OnStatusChanged);
                EventAggregator?.GetEvent<ProcessErrorChangedEvent>().Unsubscribe(OnErrorChanged);
                EventAggregator?.GetEvent<ApplicationUpTimeChangedEvent>().Unsubscribe(OnUpTimeChanged);
            }
            _Disposed = true;
        }

        #endregion IDisposable
    }
}
