using Belrador.MVVM.Events;
using Prism.Events;

namespace Belrador.Modbus.Events
{
    /// <summary>
    /// Published by an oven controller each time it reads its process value and setpoint. All
    /// ovens share this event; subscribers filter on <see cref="OvenChangedEventArgs.Id"/>.
    /// </summary>
    public class OvenChangedEvent : PubSubEvent<OvenChangedEventArgs>
    {
    }

    /// <summary>
    /// Carries the oven id, the name of the changed property ("Value" or "Setpoint") and its new
    /// value.
    /// </summary>
    public class OvenChangedEventArgs : GenericChangedEventArgs<double>
    {
        public OvenChangedEventArgs(int id, double value, string propertyName = null, object sender = null)
            : base(value, propertyName, sender)
        {
            Id = id;
        }

        /// <summary>
        /// The id of the oven the value belongs to.
        /// </summary>
        public int Id { get; }
    }
}
