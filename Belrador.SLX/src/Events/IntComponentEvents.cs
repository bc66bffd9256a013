using Belrador.SLX.Events.Base;
using Prism.Events;
using System.Runtime.CompilerServices;

namespace Belrador.SLX.Events
{
    #region int components

    /// <summary>
    /// Event for when a calibration gain changes.
    /// </summary>
    public class GainEvent : PubSubEvent<GainEventArgs>
    {
    }

    /// <summary>
    /// The event properties for the <see cref="GainEvent"/>.
    /// </summary>
    public class GainEventArgs : ComponentEventArgs<int>
    {
        public GainEventArgs() { }

        public GainEventArgs(int value, byte boardNumber, [CallerMemberName] string propertyName = null, object sender = null)
            : base(value, boardNumber, propertyName, sender) { }
    }

    /// <summary>
    /// Event for when a calibration gain setpoint changes.
    /// </summary>
    public class GainSetpointChangedEvent : PubSubEvent<GainSetpointChangedEventArgs>
    {
    }

    /// <summary>
    /// The event properties for the <see cref="GainSetpointChangedEvent"/>.
    /// </summary>
    public class GainSetpointChangedEventArgs : ComponentEventArgs<int>
    {
        public GainSetpointChangedEventArgs() { }

        public GainSetpointChangedEventArgs(int value, byte boardNumber, [CallerMemberName] string propertyName = null, object sender = null)
            : base(value, boardNumber, propertyName, sender) { }
    }

    /// <summary>
    /// Event for when a multi-position valve position changes.
    /// </summary>
    public class MultiPositionValveEvent : PubSubEvent<MultiPositionValveEventArgs>
    {
    }

    /// <summary>
    /// The event properties for the <see cref="MultiPositionValveEvent"/>.
    /// </summary>
    public class MultiPositionValveEventArgs : ComponentEventArgs<int>
    {
        public MultiPositionValveEventArgs() { }

        public MultiPositionValveEventArgs(int value, byte boardNumber, [CallerMemberName] string propertyName = null, object sender = null)
            : base(value, boardNumber, propertyName, sender) { }
    }

    /// <summary>
    /// Event for when a setpoint output changes.
    /// </summary>
    public class SetpointOutEvent : PubSubEvent<SetpointOutEventArgs>
    {
    }

    /// <summary>
    /// The event properties for the <see cref="SetpointOutEvent"/>.
    /// </summary>
    public class SetpointOutEventArgs : ComponentEventArgs<int>
    {
        public SetpointOutEventArgs() { }

        public SetpointOutEventArgs(int value, byte boardNumber, [CallerMemberName] string propertyName = null, object sender = null)
            : base(value, boardNumber, propertyName, sender) { }
    }

    /// <summary>
    /// Event for when a calibration zero changes.
    /// </summary>
    public class ZeroEvent : PubSubEvent<ZeroEventArgs>
    {
    }

    /// <summary>
    /// The event properties for the <see cref="ZeroEvent"/>.
    /// </summary>
    public class ZeroEventArgs : ComponentEventArgs<int>
    {
        public ZeroEventArgs() { }

        public ZeroEventArgs(int value, byte boardNumber, [CallerMemberName] string propertyName = null, object sender = null)
            : base(value, boardNumber, propertyName, sender) { }
    }

    /// <summary>
    /// Event for when a calibration zero setpoint changes.
    /// </summary>
    public class ZeroSetpointChangedEvent : PubSubEvent<ZeroSetpointChangedEventArgs>
    {
    }

    /// <summary>
    /// The event properties for the <see cref="ZeroSetpointChangedEvent"/>.
    /// </summary>
    public class ZeroSetpointChangedEventArgs : ComponentEventArgs<int>
    {
        public ZeroSetpointChangedEventArgs() { }

        public ZeroSetpointChangedEventArgs(int value, byte boardNumber, [CallerMemberName] string propertyName = null, object sender = null)
            : base(value, boardNumber, propertyName, sender) { }
    }

    #endregion int components
}
