using Belrador.SLX.Events.Base;
using Prism.Events;

namespace Belrador.SLX.Events
{
    /// <summary>
    /// Event for when a board's communication state changes.
    /// </summary>
    public class UnicardCommunicationEvent : PubSubEvent<UnicardCommunicationEventArgs>
    {
    }

    /// <summary>
    /// The event properties for the <see cref="UnicardCommunicationEvent"/>: Value is whether the
    /// board is communicating.
    /// </summary>
    public class UnicardCommunicationEventArgs : ComponentEventArgs<bool>
    {
        #region Constructors

        public UnicardCommunicationEventArgs() { }

        /// <summary>
        /// Constructs a new <see cref="UnicardCommunicationEventArgs"/>.
        /// </summary>
        /// <param name="value">Whether the board is communicating.</param>
        /// <param name="boardNumber">The board number.</param>
        /// <param name="communicationErrorMessage">The last communication error, empty when none.</param>
        /// <param name="propertyName">The name of the property that changed.</param>
        /// <param name="sender">The object that raised the change.</param>
        public UnicardCommunicationEventArgs(bool value, byte boardNumber, string communicationErrorMessage, string propertyName, object sender = null)
            : base(value, boardNumber, propertyName, sender)
        {
            CommunicationErrorMessage = communicationErrorMessage;
        }

        #endregion Constructors

        #region Properties

        /// <summary>
        /// The last communication error, empty when none.
        /// </summary>
        public string CommunicationErrorMessage { get; }

        #endregion Properties
    }
}
