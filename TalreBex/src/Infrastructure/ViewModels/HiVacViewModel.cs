/*
 * Holds four high-vacuum status flags for binding and updates them from HiVacStatusChangedEvent
 * messages. OnChangeCallBack matches the event's PropertyName against the flag names and copies
 * the event's Value into the flag that matches. The setters are private, so apart from those
 * events only the design-time constructor writes the flags.
 */
using Belrador.MVVM.ViewModels.Base;
using TalreBex.Infrastructure.Events;
using TalreBex.Infrastructure.Interfaces;
using Prism.Events;

namespace TalreBex.Infrastructure.ViewModels
{
    public sealed class HiVacViewModel : SubViewModelBase<HiVacStatusChangedEvent, HiVacStatusChangedEventArgs>, IHiVacStatus
    {
        #region Private Fields

        private bool _IsOverheating;
        private bool _IsPowerOn;
        private bool _IsReady;
        private bool _IsWaiting;
        #endregion

        #region C&DTORs

        ///<summary>
        /// Initializes a new instance of the <see cref="HiVacViewModel"/> class.
        /// </summary>
        public HiVacViewModel()
            : base(null, true)
        {
            // With no event aggregator, the flags get fixed sample values so a designer shows a
            // pump that is powered, waiting, ready and not overheating.
            InitializeForDesignTime();
        }

        internal HiVacViewModel(IEventAggregator eventAggregator)
            : base(eventAggregator, true)
        {
        }
        #endregion

        public bool IsOverheating
        {
            get { return _IsOverheating; }
            private set { SetProperty(ref _IsOverheating, value); }
        }

        public bool IsPowerOn
        {
            get { return _IsPowerOn; }
            private set { SetProperty(ref _IsPowerOn, value); }
        }

        public bool IsReady
        {
            get { return _IsReady; }
            private set { SetProperty(ref _IsReady, value); }
        }

        public bool IsWaiting
        {
            get { return _IsWaiting; }
            private set { SetProperty(ref _IsWaiting, value); }
        }

        /// <summary>
        /// Names are compared exactly and case-sensitively, and any other PropertyName leaves every
        /// flag unchanged. Each branch returns after setting one flag, because an event carries a
        /// single property and value.
        /// </summary>
        protected override void OnChangeCallBack(HiVacStatusChangedEventArgs e)
        {
            if (e.PropertyName == @"IsReady")
            {
                IsReady = e.Value;
                return;
            }

            if (e.PropertyName == @"IsWaiting")
            {
                IsWaiting = e.Value;
                return;
            }

            if (e.PropertyName == @"IsOverheating")
            {
                IsOverheating = e.Value;
                return;
            }

            if (e.PropertyName == @"IsPowerOn")
                IsPowerOn = e.Value;
        }

        private void InitializeForDesignTime()
        {
            IsPowerOn = true;
            IsWaiting = true;
            IsReady = true;
            IsOverheating = false;
        }
    }
}
