namespace TalreBex.Infrastructure.Interfaces
{
    /// <summary>
    /// Start outputs for two GC channels, A and B.
    /// </summary>
    internal interface IGCStart
    {
        /// <summary>
        /// GCStart is sent to true when a leak check is required.
        /// </summary>
        bool GCStartA { get; }

        /// <summary>
        /// GCStart is sent to true when a leak check is required.
        /// </summary>
        bool GCStartB { get; }
    }
}
