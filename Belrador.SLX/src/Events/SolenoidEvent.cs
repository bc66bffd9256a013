using Belrador.SLX.Events.Base;
using Prism.Events;
using System.Runtime.CompilerServices;

namespace Belrador.SLX.Events
{
    /// <summary>
    /// Event for when a solenoid (valve) is switched.
    /// </summary>
    public class SolenoidEvent : PubSubEvent<SolenoidEventArgs>
    {
    }

    /// <summary>
    /// The event properties for the <see cref="SolenoidEvent"/>.
    /// </summary>
    public class SolenoidEventArgs : ComponentEventArgs<bool>
    {
        public SolenoidEventArgs() { }

        /// <summary>
        /// Constructs a new <see cref="SolenoidEventArgs"/> that names no board (board number 0).
        /// </summary>
        /// <param name="value">The new value.</param>
        /// <param name="propertyName">The name of the solenoid.</param>
        public SolenoidEventArgs(bool value, string propertyName)
            : base(value, 0, propertyName) { }

        public SolenoidEventArgs(bool value, byte boardNumber, [CallerMemberName] string propertyName = null, object sender = null)
            : base(value, boardNumber, propertyName, sender) { }
    }
}
