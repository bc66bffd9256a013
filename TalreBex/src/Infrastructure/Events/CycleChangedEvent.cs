/*
 * A Prism pub-sub event that carries a changed cycle value as a string.
 */
using Prism.Events;

namespace TalreBex.Infrastructure.Events
{
    public class CycleChangedEvent : PubSubEvent<CycleChangedEventArgs>
    {
    }
}
