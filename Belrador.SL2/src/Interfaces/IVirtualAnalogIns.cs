/*
 * Group controller with one settable, calibrated virtual analog input.
 */
using Belrador.SL2.Models.Base;

namespace Belrador.SL2.Interfaces
{
    internal interface IVirtualAnalogIns : IGroupController
    {
        ICalibrationSetValue<double> VirtualAnalogIn1 { get; }
    }
}
