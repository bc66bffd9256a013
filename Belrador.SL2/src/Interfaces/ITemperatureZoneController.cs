/*
 * Declares the commands that drive a temperature zone: setpoints, heater limits, power offset,
 * safety reset, shutdown and status text. These sit on top of a named, settable, refreshable
 * value.
 */
using Prism.Events;

namespace Belrador.SL2.Interfaces
{
    public interface ITemperatureZoneController<TValue>
        : Models.Base.IComponentSetValue<TValue>,
        Belrador.MVVM.Models.IRefreshable
    {
        string DebugStatus { get; }

        int HeaterPowerOffset { get; }

        void SetHeaterPowerOffset(int value);

        void DisableSetpointAlias();

        void EnableSetpointAlias();

        string GetStatus();

        string GetStatus(string prefix);

        string GetTemperatureZoneType();

        /// <summary>
        /// Defaults declared here apply when a call goes through this interface; a class's own
        /// defaults apply only when it is called through the class type.
        /// </summary>
        bool IsCooling(double offset = 0);

        bool IsHeating(double offset = 0);

        bool IsWithinSetpointRange(double absoluteWindow, bool inclusive = true);

        bool IsWithinSetpointRange(double min, double max, bool inclusive = true);

        void ResetSafety();

        bool SetHeaterMax(byte value);

        bool SetSetpoint(TValue value);

        bool SetSetpoint(TValue value, byte heaterMax);

        bool SetSetpointAlias(double value);

        void ShutDownHeater();

        void TurnOffHeater(double setpoint = 0);
    }
}
