/*
 * Settable calibration value with a writable int Setpoint that is applied or loaded without
 * arguments.
 */
namespace Belrador.SL2.Models.Base
{
    public interface ICalibrationItem<TValue>
        : ICalibrationComponentSetValue<TValue>
    {
        int Setpoint { get; set; }

        void ApplySetpoint();

        void LoadSetpoint();

        bool SetpointWillChangeValue { get; }
    }
}
