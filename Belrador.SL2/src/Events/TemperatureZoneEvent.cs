using Belrador.SLX.Events.Base;
using Prism.Events;
using System.Runtime.CompilerServices;


namespace Belrador.SL2.Events
{
    /// <summary>
    /// Event for when a temperature reading changes.
    /// </summary>
    public class TemperatureZoneEvent : PubSubEvent<TemperatureZoneEventArgs>
    {

    }

    /// <summary>
    /// The event properties for the <see cref="TemperatureZoneEvent"/>.
    /// </summary>
    public class TemperatureZoneEventArgs : ComponentEventArgs<double> 
    {
        /// <summary>
        /// Constructs a new <see cref="TemperatureZoneEventArgs"/>.
        /// </summary>
        public TemperatureZoneEventArgs()
        {

        }


        /// <summary>
        /// Constructs a new <see cref="TemperatureZoneEventArgs"/>.
        /// </summary>
        /// <param name="value">The new value.</param>
        /// <param name="boardNumber">The board number the value belongs to.</param>
        /// <param name="propertyName">The name of the property that changed.</param>
        /// <param name="sender">The object that raised the change.</param>
        public TemperatureZoneEventArgs(double value, byte boardNumber, [CallerMemberName] string propertyName = null, object sender = null)
            : base(value, boardNumber, propertyName, sender)
        {

        }
    }
}
