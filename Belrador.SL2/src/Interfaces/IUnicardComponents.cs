/*
 * Hands out one board's components: analog inputs and outputs, GC inputs and outputs, MPOS bits,
 * LEDs, valves, pressure and voltage sensors, solenoids and temperature zones. Single getters take
 * a component name, while the plural getters return the dictionary value collection for one kind.
 * Getters with a bool isValve parameter return a bool-valued variant of the same kind.
 * RefreshComponent also takes a component name.
 */
using Belrador.SL2.Models.Base;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace Belrador.SL2.Interfaces
{
    public interface IUnicardComponents
    {
        /// <summary>
        /// When name is omitted, the compiler passes the caller's member name, so a property named
        /// Heater1 that calls GetAnalogIn() asks for "Heater1".
        /// </summary>
        ICalibration<double> GetAnalogIn([CallerMemberName] string name = null);

        Dictionary<string, ICalibration<double>>.ValueCollection GetAnalogIns();

        IComponentSetValue<bool> GetAnalogOut(bool isValve, [CallerMemberName] string name = null);

        IComponentSetValue<byte> GetAnalogOut([CallerMemberName] string name = null);

        IComponentValue<bool> GetGCIn([CallerMemberName] string name = null);

        IComponentSetValue<bool> GetGCOut([CallerMemberName] string name = null);

        IComponentSetValue<bool> GetMPOSBit([CallerMemberName] string name = null);

        IComponentSetValue<bool> GetLED([CallerMemberName] string name = null);

        IComponentSetValue<int> GetMultiPositionValve([CallerMemberName] string name = null);

        ICalibration<double> GetPressureSensor([CallerMemberName] string name = null);

        Dictionary<string, ICalibration<double>>.ValueCollection GetPressureSensors();

        IComponentSetValue<bool> GetSolenoid([CallerMemberName] string name = null);

        Dictionary<string, IComponentSetValue<bool>>.ValueCollection GetSolenoids();

        ITemperatureZone<bool> GetTemperatureZone(bool isValve, [CallerMemberName] string name = null);

        ITemperatureZone<double> GetTemperatureZone([CallerMemberName] string name = null);

        IComponentSetValue<bool> GetTwoPosValve([CallerMemberName] string name = null);

        Dictionary<string, IComponentSetValue<bool>>.ValueCollection GetTwoPosValves();

        Dictionary<string, ITemperatureZone<double>>.ValueCollection GetTemperatureZones();

        ICalibration<double> GetVoltageSensor([CallerMemberName] string name = null);

        void RefreshComponent(string name);
    }
}
