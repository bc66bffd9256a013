/*
 * Settable value that can also reset itself or its setpoint to a default.
 */
namespace Belrador.SL2.Models.Base
{
    public interface ICalibrationComponentSetValue<TValue>
        : IComponentSetValue<TValue>
    {
        bool SetToDefaultValue();

        void SetSetpointToDefaultValue();
    }
}
