namespace TalreBex.Infrastructure.Interfaces
{
    /// <summary>
    /// Status flags of the high vacuum pump; more than one may be set at once.
    /// </summary>
    internal interface IHiVacStatus
    {
        /// <summary>
        /// IsReady is set when high vacuum has a ready status.
        /// </summary>
        bool IsReady { get; }

        /// <summary>
        /// IsWaiting is set when high vacuum has a waiting status.
        /// </summary>
        bool IsWaiting { get; }

        /// <summary>
        /// IsPowerOn is set when high vacuum has a power on status.
        /// </summary>
        bool IsPowerOn { get; }

        /// <summary>
        /// IsOverheating is set when high vacuum has a overheating status.
        /// </summary>
        bool IsOverheating { get; }
    }
}
