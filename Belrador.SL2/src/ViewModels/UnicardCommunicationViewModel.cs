/*
 * Tracks whether one board is communicating, and its last error message, from published events.
 * Events arrive on a background thread. The status setter re-raises real status changes through
 * CommunicationChanged with a UTC timestamp, so those handlers run on that thread too. The
 * parameterless constructor uses board 0, has no aggregator and subscribes to nothing.
 */
using System;
using Belrador.Common.Communication;
using Belrador.MVVM.ViewModels.Base;
using Belrador.SL2.Interfaces;
using Belrador.SLX.Events;
using Prism.Events;

namespace Belrador.SL2.ViewModels
{
    public class UnicardCommunicationViewModel
        : SubViewModelBase<UnicardCommunicationEvent, UnicardCommunicationEventArgs>, ICommunication, INotifyCommunicationChanged
    {
        /// <summary>
        /// Board number whose events are accepted; 0 for the parameterless constructor.
        /// </summary>
        private readonly byte _BoardNumber;
        private bool _IsCommunicating;
        private string _CommunicationErrorMessage;

        /// <summary>
        /// Raised only when SetProperty reports that the status changed; the bool is the new
        /// status.
        /// </summary>
        public event Action<bool, DateTimeOffset> CommunicationChanged;

        public UnicardCommunicationViewModel()
            : base((IEventAggregator)null, false)
        {
            if (IsDesignTime) return;
            _BoardNumber = 0;
        }

        public UnicardCommunicationViewModel(IEventAggregator eventAggregator, byte boardNumber)
            : base(eventAggregator, false)
        {
            if (IsDesignTime) return;
            _BoardNumber = boardNumber;
            // With BackgroundThread, OnChangeCallBack and every CommunicationChanged handler run
            // off the thread that published the event.
            SubscribeToEventAggregator(ThreadOption.BackgroundThread); //subscribe to the eventaggregator
        }

        public bool IsCommunicating
        {
            get
            {
                return _IsCommunicating;
            }
            private set
            {
                // Example: two events in a row with Value true raise CommunicationChanged once,
                // for the first event only.
                if (SetProperty(ref _IsCommunicating, value))
                {
                    RaiseCommunicationChanged(value, DateTimeOffset.UtcNow);
                }
            }
        }

        public string CommunicationErrorMessage
        {
            get
            {
                return _CommunicationErrorMessage;
            }
            private set
            {
                SetProperty(ref _CommunicationErrorMessage, value);
            }
        }

        private void RaiseCommunicationChanged(bool value, DateTimeOffset timeStamp)
        {
            // With no handlers attached, nothing happens.
            CommunicationChanged?.Invoke(value, timeStamp);
        }

        protected override void OnChangeCallBack(UnicardCommunicationEventArgs e)
        {
            // Messages for other boards are ignored; the error message is taken only together with
            // the status, and first, so CommunicationChanged handlers read the new message.
            if (e.BoardNumber == _BoardNumber)
            {
                CommunicationErrorMessage = e.CommunicationErrorMessage;
                IsCommunicating = e.Value;
            }
        }
    }
}
