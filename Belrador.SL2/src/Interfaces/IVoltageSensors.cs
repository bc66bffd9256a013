/*
 * Three settable, calibrated voltage sensors, writable only inside this assembly because the
 * interface is internal.
 */
using Belrador.SL2.Models.Base;

namespace Belrador.SL2.Interfaces
{
    internal interface IVoltageSensors
    {
        ICalibrationSetValue<double> VoltageSensor1 { get; }

        ICalibrationSetValue<double> VoltageSensor2 { get; }

        ICalibrationSetValue<double> VoltageSensor3 { get; }
    }
}
