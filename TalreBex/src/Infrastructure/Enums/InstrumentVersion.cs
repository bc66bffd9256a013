namespace TalreBex.Infrastructure.Enums
{
    /// <summary>
    /// Instrument version byte passed to the Unicard device search.
    /// </summary>
    public enum InstrumentVersion : byte
    {
        E3100
    }
}
