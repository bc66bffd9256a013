using Belrador.SL2.Models.Base;

namespace TalreBex.Infrastructure.Interfaces
{
    /// <summary>
    /// Calibrated pressure readings: PSIA covers the rough range and mTorr the high vacuum range.
    /// </summary>
    internal interface IPressureSensors
    {
        /// <summary>
        /// Get the PSIA Sensor from PV on Unicard.
        /// </summary>
        ICalibration<double> PsiaSensor { get; }

        /// <summary>
        /// Read the MTorr Sensor from PV on Unicard.
        /// </summary>
        ICalibration<double> MTorrSensor { get; }
    }
}
