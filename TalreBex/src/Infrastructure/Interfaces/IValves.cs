namespace TalreBex.Infrastructure.Interfaces
{
    /// <summary>
    /// Valve states read from the instrument; true means the valve's PV reads set.
    /// </summary>
    internal interface IValves
    {
        /// <summary>
        /// Read the Rough Pump Valve from PV on Unicard.
        /// </summary>
        bool RoughPump { get; }

        /// <summary>
        /// Read the High Vacuum Pump Valve from PV on Unicard.
        /// </summary>
        bool HighVacuumPump { get; }

        /// <summary>
        /// Read the diluent gas solenoid Valve from PV on Unicard.
        /// </summary>
        bool Diluent { get; }
    }
}
