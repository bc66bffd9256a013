/*
 * Groups four calibrated double inputs for the high-vacuum pump, named for power, temperature
 * fault and two RPM signals.
 */
using Belrador.SL2.Models.Base;

namespace TalreBex.Infrastructure.Interfaces
{
    internal interface IAnalogIns
    {
        ICalibration<double> HiVacPower { get; }
        ICalibration<double> HiVacTemperatureFault { get; }
        ICalibration<double> HiVacLowRPM { get; }
        ICalibration<double> HiVacOperatingRPM { get; }
    }
}
