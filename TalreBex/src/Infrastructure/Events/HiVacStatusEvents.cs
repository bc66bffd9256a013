/*
 * Declares a Prism event for high-vacuum status changes together with its payload. The payload is
 * a boolean value with an optional property name and sender, and subscribers receive it through
 * the PubSubEvent.
 */
using Belrador.MVVM.Events;
using Prism.Events;

namespace TalreBex.Infrastructure.Events
{
    public class HiVacStatusChangedEvent : PubSubEvent<HiVacStatusChangedEventArgs>
    {
    }

    public class HiVacStatusChangedEventArgs : GenericChangedEventArgs<bool>
    {
        public HiVacStatusChangedEventArgs() : base()
        {
        }

        public HiVacStatusChangedEventArgs(bool value, string propertyName = null, object sender = null)
            : base(value, propertyName, sender)
        {
        }
    }
}
