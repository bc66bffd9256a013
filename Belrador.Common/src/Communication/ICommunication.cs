namespace Belrador.Common.Communication
{
    /// <summary>
    /// Communication status between a source and a destination.
    /// </summary>
    public interface ICommunication
    {
        /// <summary>
        /// Indicates is physical communication between source and destination is good
        /// </summary>
        bool IsCommunicating { get; }

        /// <summary>
        /// Displays the reason behind the source and destination not communicating.
        /// </summary>
        string CommunicationErrorMessage { get; }
    }
}
