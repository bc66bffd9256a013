namespace TalreBex.Infrastructure.Interfaces
{
    public interface I3100Comports
    {
        /// <summary>
        /// E31XX SL Oven 1 Com
        /// </summary>
        byte Oven1Comport { get; }

        /// <summary>
        /// E31XX SL Oven 2 Com
        /// </summary>
        byte Oven2Comport { get; }

        /// <summary>
        /// E31XX SL Oven 3 Com
        /// </summary>
        byte Oven3Comport { get; }

        /// <summary>
        /// E31XX SL Oven 4 Com
        /// </summary>
        byte Oven4Comport { get; }

        /// <summary>
        /// E31XX SL Unicard Com
        /// </summary>
        byte UnicardComport { get; }
    }

    /// <summary>
    /// Looks up oven serial ports by oven id.
    /// </summary>
    public static class I3100ComportExtensions
    {
        /// <summary>
        /// Valid ids are 1 to 4. Any other id, such as 0 for a disconnected oven, gives port 0, so
        /// callers must treat 0 as no port.
        /// </summary>
        internal static byte GetOvenComport(this I3100Comports comports, int id) =>
            id switch
            {
                1 => comports.Oven1Comport,
                2 => comports.Oven2Comport,
                3 => comports.Oven3Comport,
                4 => comports.Oven4Comport,
                _ => 0
            };
    }
}
