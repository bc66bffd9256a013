/*
 * Signals over the event aggregator that a named process started or ended; the process name
 * becomes the property name, and the base drops the process group.
 */
using Belrador.Common.Modules.ApplicationStatus.Models;
using Prism.Events;

namespace Belrador.Common.Modules.ApplicationStatus.Events
{
    /// <summary>
    /// A process started (true) or ended (false).
    /// </summary>
    public class IsBusyChangedEvent : PubSubEvent<IsBusyChangedEventArgs>
    {
    }

    public class IsBusyChangedEventArgs : ProcessChangedEventArgs<bool>
    {
        public IsBusyChangedEventArgs(bool value, string name, string processGroup)
            : base(value, name, processGroup)
        {
        }
    }
}
