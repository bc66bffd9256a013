namespace TalreBex.Infrastructure.Interfaces
{
    /// <summary>
    /// Lets callers check the controller board link before trusting other readings.
    /// </summary>
    public interface ICommunication
    {
        /// <summary>Read from Unicard if Board is Communicating</summary>
        bool IsCommunicating { get; }
    }
}
