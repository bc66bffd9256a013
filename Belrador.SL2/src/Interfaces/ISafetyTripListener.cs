namespace Belrador.SL2.Interfaces
{
    /// <summary>
    /// A zone whose safety trip state can be read and subscribed to.
    /// </summary>
    internal interface ISafetyTripListener
        : ISafetyTripInfo,
        INotifySafetyTripped
    {
    }
}
