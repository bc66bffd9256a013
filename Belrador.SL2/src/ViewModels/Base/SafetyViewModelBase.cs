/*
 * Tracks whether one named component's safety has tripped, from published safety events. The
 * constructor stores the component name and subscribes unless at design time. OnChangeCallBack
 * then copies the event's flag into IsSafetyTripped when the event names this component. Events
 * are matched by name only, with no board check. Dispose unsubscribes once.
 */
using Belrador.MVVM.ViewModels.Base;
using Belrador.SLX.Events;
using Prism.Events;
using System;

namespace Belrador.SL2.ViewModels.Base
{
    public abstract partial class SafetyViewModelBase : SubViewModelBase<SafetyEvent, SafetyEventArgs>, IDisposable
    {
        private readonly string _ComponentName;
        private bool _IsSafetyTripped;
        private bool _Disposed;

        public SafetyViewModelBase(IEventAggregator eventAggregator, string componentName) : base(eventAggregator, true)
        {
            // At design time the name stays null and no subscription is made.
            if (IsDesignTime) return;
            _ComponentName = componentName;
            SubscribeToEvents();
        }

        public bool IsSafetyTripped
        {
            get { return _IsSafetyTripped; }
            private set { SetProperty(ref _IsSafetyTripped, value); }
        }

        protected override void OnChangeCallBack(SafetyEventArgs e)
        {
            // Events for any other component name are ignored, whatever board they come from.
            if (_ComponentName != e.PropertyName) return;
            IsSafetyTripped = e.Value;
        }

        /// <summary>
        /// The flag makes repeated calls no-ops, and only the disposing path unsubscribes; the flag
        /// is set before the base class's Dispose runs.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (_Disposed) return;

            if (disposing)
                UnsubscribeFromEvents();

            _Disposed = true;

            base.Dispose();
        }
    }
}
