using Belrador.MVVM.Events;
using Prism.Events;
using System.Collections.Generic;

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
    /// Value is true when every board communicates; the per-board states passed in are not kept, as no subscriber reads them.
    /// </summary>
    public class MultiUnicardCommunicationEventArgs : GenericChangedEventArgs<bool>
    {
        public MultiUnicardCommunicationEventArgs(bool isCommunicating, IEnumerable<UnicardCommunicationEventArgs> items)
            : base(isCommunicating) { }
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
    /// Value is the combined data-processed state; the per-board states passed in are not kept, as no subscriber reads them.
    /// </summary>
    public class MultiUnicardDataProcessedEventArgs : GenericChangedEventArgs<bool>
    {
        public MultiUnicardDataProcessedEventArgs(bool isDataProcessed, IEnumerable<DataProcessedEventArgs> items)
            : base(isDataProcessed) { }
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
    /// Value is the combined data-received state; the per-board states passed in are not kept, as no subscriber reads them.
    /// </summary>
    public class MultiUnicardDataReceivedEventArgs : GenericChangedEventArgs<bool>
    {
        public MultiUnicardDataReceivedEventArgs(bool isDataReceived, IEnumerable<DataReceivedEventArgs> items)
            : base(isDataReceived) { }
    }

    #endregion Data received
}
