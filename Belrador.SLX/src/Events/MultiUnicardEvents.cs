using Belrador.MVVM.Events;
using Prism.Events;
using System.Collections.Generic;
using System.Linq;

namespace Belrador.SLX.Events
{
    #region Communication

    /// <summary>
    /// Event for the combined communication state of all boards.
    /// </summary>
    public class MultiUnicardCommunicationEvent : PubSubEvent<MultiUnicardCommunicationEventArgs>
    {
    }

    /// <summary>
    /// Value is true when every board communicates; Unicards holds each board's state.
    /// </summary>
    public class MultiUnicardCommunicationEventArgs : GenericChangedEventArgs<bool>
    {
        public MultiUnicardCommunicationEventArgs(bool isCommunicating, IEnumerable<UnicardCommunicationEventArgs> items)
            : base(isCommunicating)
        {
            Unicards = items.ToList();
        }

        /// <summary>
        /// The communication state of each board.
        /// </summary>
        public IReadOnlyList<UnicardCommunicationEventArgs> Unicards { get; }
    }

    #endregion Communication

    #region Data processed

    /// <summary>
    /// Event for the combined data-processed state of all boards.
    /// </summary>
    public class MultiUnicardDataProcessedEvent : PubSubEvent<MultiUnicardDataProcessedEventArgs>
    {
    }

    /// <summary>
    /// Value is the combined data-processed state; Unicards holds each board's state.
    /// </summary>
    public class MultiUnicardDataProcessedEventArgs : GenericChangedEventArgs<bool>
    {
        public MultiUnicardDataProcessedEventArgs(bool isDataProcessed, IEnumerable<DataProcessedEventArgs> items)
            : base(isDataProcessed)
        {
            Unicards = items.ToList();
        }

        /// <summary>
        /// The data-processed state of each board.
        /// </summary>
        public IReadOnlyList<DataProcessedEventArgs> Unicards { get; }
    }

    #endregion Data processed

    #region Data received

    /// <summary>
    /// Event for the combined data-received state of all boards.
    /// </summary>
    public class MultiUnicardDataReceivedEvent : PubSubEvent<MultiUnicardDataReceivedEventArgs>
    {
    }

    /// <summary>
    /// Value is the combined data-received state; Unicards holds each board's state.
    /// </summary>
    public class MultiUnicardDataReceivedEventArgs : GenericChangedEventArgs<bool>
    {
        public MultiUnicardDataReceivedEventArgs(bool isDataReceived, IEnumerable<DataReceivedEventArgs> items)
            : base(isDataReceived)
        {
            Unicards = items.ToList();
        }

        /// <summary>
        /// The data-received state of each board.
        /// </summary>
        public IReadOnlyList<DataReceivedEventArgs> Unicards { get; }
    }

    #endregion Data received
}
