using System;

namespace Belrador.SLX.Events.Handlers
{
    /// <summary>
    /// Raised once a board's received data has been processed, with the time it happened.
    /// </summary>
    public delegate void DataProcessedEventHandler(object sender, DateTime timeStamp);

    /// <summary>
    /// Raised when a board's data has been received, with the time it happened.
    /// </summary>
    public delegate void DataReceivedEventHandler(object sender, DateTime timeStamp);
}
