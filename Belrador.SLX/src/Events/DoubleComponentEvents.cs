using Belrador.SLX.Events.Base;
using Prism.Events;
using System.Runtime.CompilerServices;

namespace Belrador.SLX.Events
{
    #region double components

    /// <summary>
    /// Event for when an analog input reading changes.
    /// </summary>
    public class AnalogInEvent : PubSubEvent<AnalogInEventArgs>
    {
    }

    /// <summary>
    /// The event properties for the <see cref="AnalogInEvent"/>.
    /// </summary>
    public class AnalogInEventArgs : ComponentEventArgs<double>
    {
        public AnalogInEventArgs() { }

        public AnalogInEventArgs(double value, byte boardNumber, [CallerMemberName] string propertyName = null, object sender = null)
            : base(value, boardNumber, propertyName, sender) { }
    }

    /// <summary>
    /// Event for when a component's average value changes.
    /// </summary>
    public class AverageValueEvent : PubSubEvent<AverageValueEventArgs>
    {
    }

    /// <summary>
    /// The event properties for the <see cref="AverageValueEvent"/>.
    /// </summary>
    public class AverageValueEventArgs : ComponentEventArgs<double>
    {
        public AverageValueEventArgs() { }

        public AverageValueEventArgs(double value, byte boardNumber, [CallerMemberName] string propertyName = null, object sender = null)
            : base(value, boardNumber, propertyName, sender) { }
    }

    /// <summary>
    /// Event for when a component's formatted average value changes.
    /// </summary>
    public class FormattedAverageValueEvent : PubSubEvent<FormattedAverageValueEventArgs>
    {
    }

    /// <summary>
    /// The event properties for the <see cref="FormattedAverageValueEvent"/>.
    /// </summary>
    public class FormattedAverageValueEventArgs : ComponentEventArgs<double>
    {
        public FormattedAverageValueEventArgs() { }

        public FormattedAverageValueEventArgs(double value, byte boardNumber, [CallerMemberName] string propertyName = null, object sender = null)
            : base(value, boardNumber, propertyName, sender) { }
    }

    /// <summary>
    /// Event for when a component's formatted value changes.
    /// </summary>
    public class FormattedValueEvent : PubSubEvent<FormattedValueEventArgs>
    {
    }

    /// <summary>
    /// The event properties for the <see cref="FormattedValueEvent"/>.
    /// </summary>
    public class FormattedValueEventArgs : ComponentEventArgs<double>
    {
        public FormattedValueEventArgs() { }

        public FormattedValueEventArgs(double value, byte boardNumber, [CallerMemberName] string propertyName = null, object sender = null)
            : base(value, boardNumber, propertyName, sender) { }
    }

    /// <summary>
    /// Event for when a heater setpoint changes.
    /// </summary>
    public class HeaterEvent : PubSubEvent<HeaterEventArgs>
    {
    }

    /// <summary>
    /// The event properties for the <see cref="HeaterEvent"/>.
    /// </summary>
    public class HeaterEventArgs : ComponentEventArgs<double>
    {
        public HeaterEventArgs() { }

        public HeaterEventArgs(double value, byte boardNumber, [CallerMemberName] string propertyName = null, object sender = null)
            : base(value, boardNumber, propertyName, sender) { }
    }

    /// <summary>
    /// Event for when a pressure reading changes.
    /// </summary>
    public class PressureSensorEvent : PubSubEvent<PressureSensorEventArgs>
    {
    }

    /// <summary>
    /// The event properties for the <see cref="PressureSensorEvent"/>.
    /// </summary>
    public class PressureSensorEventArgs : ComponentEventArgs<double>
    {
        public PressureSensorEventArgs() { }

        public PressureSensorEventArgs(double value, byte boardNumber, [CallerMemberName] string propertyName = null, object sender = null)
            : base(value, boardNumber, propertyName, sender) { }
    }

    /// <summary>
    /// Event for when a component's raw value changes.
    /// </summary>
    public class RawValueEvent : PubSubEvent<RawValueEventArgs>
    {
    }

    /// <summary>
    /// The event properties for the <see cref="RawValueEvent"/>.
    /// </summary>
    public class RawValueEventArgs : ComponentEventArgs<double>
    {
        public RawValueEventArgs() { }

        public RawValueEventArgs(double value, byte boardNumber, [CallerMemberName] string propertyName = null, object sender = null)
            : base(value, boardNumber, propertyName, sender) { }
    }

    /// <summary>
    /// Event for when a setpoint alias changes.
    /// </summary>
    public class SetpointAliasEvent : PubSubEvent<SetpointAliasEventArgs>
    {
    }

    /// <summary>
    /// The event properties for the <see cref="SetpointAliasEvent"/>.
    /// </summary>
    public class SetpointAliasEventArgs : ComponentEventArgs<double>
    {
        public SetpointAliasEventArgs() { }

        public SetpointAliasEventArgs(double value, byte boardNumber, [CallerMemberName] string propertyName = null, object sender = null)
            : base(value, boardNumber, propertyName, sender) { }
    }

    /// <summary>
    /// Event for when a thermocouple reading changes.
    /// </summary>
    public class ThermoCoupleEvent : PubSubEvent<ThermoCoupleEventArgs>
    {
    }

    /// <summary>
    /// The event properties for the <see cref="ThermoCoupleEvent"/>.
    /// </summary>
    public class ThermoCoupleEventArgs : ComponentEventArgs<double>
    {
        public ThermoCoupleEventArgs() { }

        public ThermoCoupleEventArgs(double value, byte boardNumber, [CallerMemberName] string propertyName = null, object sender = null)
            : base(value, boardNumber, propertyName, sender) { }
    }

    /// <summary>
    /// Event for when a voltage reading changes.
    /// </summary>
    public class VoltageSensorEvent : PubSubEvent<VoltageSensorEventArgs>
    {
    }

    /// <summary>
    /// The event properties for the <see cref="VoltageSensorEvent"/>.
    /// </summary>
    public class VoltageSensorEventArgs : ComponentEventArgs<double>
    {
        public VoltageSensorEventArgs() { }

        public VoltageSensorEventArgs(double value, byte boardNumber, [CallerMemberName] string propertyName = null, object sender = null)
            : base(value, boardNumber, propertyName, sender) { }
    }

    #endregion double components
}
