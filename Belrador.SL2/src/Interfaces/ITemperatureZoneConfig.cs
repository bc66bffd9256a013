/*
 * Configures a temperature zone beyond calibration and event publishing: safety, heater and PID
 * settings, zone type and display name. TemperatureZoneController has matching setters that pass
 * these configs on to its parts.
 */
using Belrador.SL2.Enums;
using Belrador.SL2.Models;
using Belrador.SL2.Models.Base;
using Belrador.SL2.PID;

namespace Belrador.SL2.Interfaces
{
  public interface ITemperatureZoneConfig : ICanPublishEvents, ICalibration<double>
  {
    TemperatureZoneTypes TemperatureZoneType { get; }

    void SetSafetyConfig(SafetyConfig value);

    void SetHeaterConfig(HeaterConfig value);

    void SetPIDConfig(PidConfig value);

    void SetTemperatureZoneType(TemperatureZoneTypes value);

    void SetDisplayName(string displayName);
  }
}
