/*
 * Group controller with one settable, calibrated virtual pressure sensor.
 */
using Belrador.SL2.Models.Base;

namespace Belrador.SL2.Interfaces
{
    internal interface IVirtualPressureSensors : IGroupController
    {
        ICalibrationSetValue<double> VirtualPressureSensors1 { get; }
    }
}
