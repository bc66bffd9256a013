using Belrador.SLX.Events.Base;
using Prism.Events;
using System.Runtime.CompilerServices;

namespace Belrador.SLX.Events
{
    #region byte components

    /// <summary>
    /// Event for when an analog output changes.
    /// </summary>
    public class AnalogOutEvent : PubSubEvent<AnalogOutEventArgs>
    {
    }

    /// <summary>
    /// The event properties for the <see cref="AnalogOutEvent"/>.
    /// </summary>
    public class AnalogOutEventArgs : ComponentEventArgs<byte>
    {
        public AnalogOutEventArgs() { }

        public AnalogOutEventArgs(byte value, byte boardNumber, [CallerMemberName] string propertyName = null, object sender = null)
            : base(value, boardNumber, propertyName, sender) { }
    }

    /// <summary>
    /// Event for when a heater's maximum power changes.
    /// </summary>
    public class HeaterMaxEvent : PubSubEvent<HeaterMaxEventArgs>
    {
    }

    /// <summary>
    /// The event properties for the <see cref="HeaterMaxEvent"/>.
    /// </summary>
    public class HeaterMaxEventArgs : ComponentEventArgs<byte>
    {
        public HeaterMaxEventArgs() { }

        public HeaterMaxEventArgs(byte value, byte boardNumber, [CallerMemberName] string propertyName = null, object sender = null)
            : base(value, boardNumber, propertyName, sender) { }
    }

    /// <summary>
    /// Event for when a heater's power changes.
    /// </summary>
    public class HeaterPowerEvent : PubSubEvent<HeaterPowerEventArgs>
    {
    }

    /// <summary>
    /// The event properties for the <see cref="HeaterPowerEvent"/>.
    /// </summary>
    public class HeaterPowerEventArgs : ComponentEventArgs<byte>
    {
        public HeaterPowerEventArgs() { }

        public HeaterPowerEventArgs(byte value, byte boardNumber, [CallerMemberName] string propertyName = null, object sender = null)
            : base(value, boardNumber, propertyName, sender) { }
    }

    #endregion byte components
}
