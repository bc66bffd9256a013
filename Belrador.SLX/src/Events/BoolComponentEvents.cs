using Belrador.SLX.Events.Base;
using Prism.Events;
using System.Runtime.CompilerServices;

namespace Belrador.SLX.Events
{
    #region bool components

    /// <summary>
    /// Event for when a board's data-processed state changes.
    /// </summary>
    public class DataProcessedEvent : PubSubEvent<DataProcessedEventArgs>
    {
    }

    /// <summary>
    /// The event properties for the <see cref="DataProcessedEvent"/>.
    /// </summary>
    public class DataProcessedEventArgs : ComponentEventArgs<bool>
    {
        public DataProcessedEventArgs() { }

        public DataProcessedEventArgs(bool value, byte boardNumber, [CallerMemberName] string propertyName = null, object sender = null)
            : base(value, boardNumber, propertyName, sender) { }
    }

    /// <summary>
    /// Event for when a board's data-received state changes.
    /// </summary>
    public class DataReceivedEvent : PubSubEvent<DataReceivedEventArgs>
    {
    }

    /// <summary>
    /// The event properties for the <see cref="DataReceivedEvent"/>.
    /// </summary>
    public class DataReceivedEventArgs : ComponentEventArgs<bool>
    {
        public DataReceivedEventArgs() { }

        public DataReceivedEventArgs(bool value, byte boardNumber, [CallerMemberName] string propertyName = null, object sender = null)
            : base(value, boardNumber, propertyName, sender) { }
    }

    /// <summary>
    /// Event for when a GC input changes.
    /// </summary>
    public class GCInEvent : PubSubEvent<GCInEventArgs>
    {
    }

    /// <summary>
    /// The event properties for the <see cref="GCInEvent"/>.
    /// </summary>
    public class GCInEventArgs : ComponentEventArgs<bool>
    {
        public GCInEventArgs() { }

        public GCInEventArgs(bool value, byte boardNumber, [CallerMemberName] string propertyName = null, object sender = null)
            : base(value, boardNumber, propertyName, sender) { }
    }

    /// <summary>
    /// Event for when a GC output changes.
    /// </summary>
    public class GCOutEvent : PubSubEvent<GCOutEventArgs>
    {
    }

    /// <summary>
    /// The event properties for the <see cref="GCOutEvent"/>.
    /// </summary>
    public class GCOutEventArgs : ComponentEventArgs<bool>
    {
        public GCOutEventArgs() { }

        public GCOutEventArgs(bool value, byte boardNumber, [CallerMemberName] string propertyName = null, object sender = null)
            : base(value, boardNumber, propertyName, sender) { }
    }

    /// <summary>
    /// Event for when an LED is switched.
    /// </summary>
    public class LEDEvent : PubSubEvent<LEDEventArgs>
    {
    }

    /// <summary>
    /// The event properties for the <see cref="LEDEvent"/>.
    /// </summary>
    public class LEDEventArgs : ComponentEventArgs<bool>
    {
        public LEDEventArgs() { }

        public LEDEventArgs(bool value, byte boardNumber, [CallerMemberName] string propertyName = null, object sender = null)
            : base(value, boardNumber, propertyName, sender) { }
    }

    /// <summary>
    /// Event for when a multi-position valve bit changes.
    /// </summary>
    public class MPOSBitEvent : PubSubEvent<MPOSBitEventArgs>
    {
    }

    /// <summary>
    /// The event properties for the <see cref="MPOSBitEvent"/>.
    /// </summary>
    public class MPOSBitEventArgs : ComponentEventArgs<bool>
    {
        public MPOSBitEventArgs() { }

        public MPOSBitEventArgs(bool value, byte boardNumber, [CallerMemberName] string propertyName = null, object sender = null)
            : base(value, boardNumber, propertyName, sender) { }
    }

    /// <summary>
    /// Event for when a setpoint alias is enabled or disabled.
    /// </summary>
    public class SetpointAliasEnabledEvent : PubSubEvent<SetpointAliasEnabledEventArgs>
    {
    }

    /// <summary>
    /// The event properties for the <see cref="SetpointAliasEnabledEvent"/>.
    /// </summary>
    public class SetpointAliasEnabledEventArgs : ComponentEventArgs<bool>
    {
        public SetpointAliasEnabledEventArgs() { }

        public SetpointAliasEnabledEventArgs(bool value, byte boardNumber, [CallerMemberName] string propertyName = null, object sender = null)
            : base(value, boardNumber, propertyName, sender) { }
    }

    #endregion bool components
}
