using Belrador.SLX.Events.Base;
using Prism.Events;

namespace Belrador.SLX.Events
{
    /// <summary>
    /// Event for when a temperature zone's safety trips or is reset.
    /// </summary>
    public class SafetyEvent : PubSubEvent<SafetyEventArgs>
    {
    }

    /// <summary>
    /// The event properties for the <see cref="SafetyEvent"/>: Value is the tripped flag,
    /// PropertyName the zone name.
    /// </summary>
    public class SafetyEventArgs : ComponentEventArgs<bool>
    {
        #region Constructors

        /// <summary>
        /// Constructs a new <see cref="SafetyEventArgs"/>.
        /// </summary>
        /// <param name="value">Whether the safety is tripped.</param>
        /// <param name="message">The reason for the trip.</param>
        /// <param name="boardNumber">The board number of the zone.</param>
        /// <param name="propertyName">The name of the zone.</param>
        public SafetyEventArgs(bool value, string message, byte boardNumber, string propertyName)
            : base(value, boardNumber, propertyName)
        {
            Message = message;
        }

        #endregion Constructors

        #region Properties

        /// <summary>
        /// The reason for the trip.
        /// </summary>
        public string Message { get; }

        #endregion Properties

        /// <summary>
        /// The zone, its state and the message, as written to the safety log.
        /// </summary>
        public override string ToString()
        {
            return $"[{BoardNumber}][{PropertyName}] Tripped[{Value}] {Message}";
        }
    }
}
