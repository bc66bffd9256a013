/*
 * Gives a read-only view of a temperature zone: its value, Gain and Zero calibration items, heater
 * and setpoint state, safety trip state and status text, with property change notification.
 */
using Prism.Events;
using System.ComponentModel;

namespace Belrador.SL2.Interfaces
{
    public interface ITemperatureZoneReadOnly<TValue>
        : Models.Base.IComponentValue<TValue>, 
        Models.Base.ICalibrationItems,
        INotifyPropertyChanged
    {
        byte HeaterMax { get; }

        byte HeaterPower { get; }

        double HeaterPowerPercent { get; }

        bool IsSafetyTripped { get; }

        string SafetyMessage { get; }

        bool IsSetpointAliasEnabled { get; }

        TValue Setpoint { get; }

        double SetpointAlias { get; }

        string Status { get; }
    }
}
