/*
 * An event payload that holds a cycle value as a string, optionally with the property name and the
 * sender, which are passed to the base class.
 */
using Belrador.MVVM.Events;

namespace TalreBex.Infrastructure.Events
{
    public class CycleChangedEventArgs : GenericChangedEventArgs<string>
    {
        public CycleChangedEventArgs() : base()
        {
        }

        public CycleChangedEventArgs(string value, string propertyName = null, object sender = null)
            : base(value, propertyName, sender)
        {
        }
    }
}
