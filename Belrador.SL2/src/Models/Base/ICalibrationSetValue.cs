/*
 * Internal extension that makes a calibrated value settable within this assembly.
 */
using Belrador.MVVM.Models;

namespace Belrador.SL2.Models.Base
{
    internal interface ICalibrationSetValue<TValue>
        : ICalibration<TValue>
    {
        bool SetValue(TValue value);
    }
}
