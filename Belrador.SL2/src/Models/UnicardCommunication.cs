/*
 * Boolean communication-status component whose published events also carry the current
 * CommunicationErrorMessage.
 */
using System.Diagnostics;
using Belrador.SL2.Models.Base;
using Belrador.SLX.Events;
using Prism.Events;

namespace Belrador.SL2.Models
{
    [DebuggerStepThrough]
    internal class UnicardCommunication : ComponentValue<UnicardCommunicationEvent, UnicardCommunicationEventArgs, bool>
    {
        public UnicardCommunication(IEventAggregator eventAggregator, byte boardNumber, string key, string name) : base(eventAggregator, boardNumber, key, name)
        {
        }

        public string CommunicationErrorMessage { get; set; }

        /// <summary>
        /// Builds the event from the stored Value and the message at publish time, not from the
        /// value argument. Nothing is sent while publishing is disabled.
        /// </summary>
        protected override void PublishEvent(bool value)
        {
            if (!CanPublishEvents)
            {
                return;
            }

            var e = new UnicardCommunicationEventArgs(Value, BoardNumber, CommunicationErrorMessage, Name, Key);
            RaiseEvent(e);
        }
    }
}
