using Belrador.SLX.Events.Base;
using Prism.Events;
using System.Runtime.CompilerServices;

namespace Belrador.SLX.Events
{
    #region string components

    /// <summary>
    /// Event for when a component's display name changes.
    /// </summary>
    public class DisplayNameEvent : PubSubEvent<DisplayNameEventArgs>
    {
    }

    /// <summary>
    /// The event properties for the <see cref="DisplayNameEvent"/>.
    /// </summary>
    public class DisplayNameEventArgs : ComponentEventArgs<string>
    {
        public DisplayNameEventArgs() { }

        public DisplayNameEventArgs(string value, byte boardNumber, [CallerMemberName] string propertyName = null, object sender = null)
            : base(value, boardNumber, propertyName, sender) { }
    }

    #endregion string components
}
