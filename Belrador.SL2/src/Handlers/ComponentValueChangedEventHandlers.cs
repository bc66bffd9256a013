/*
 * Delegate signatures for changes to a heater max byte, heater setpoint or thermocouple value.
 */
namespace Belrador.SL2.Handlers
{
  internal delegate void HeaterMaxChangedEventHandler(object sender, byte value);

  internal delegate void HeaterSetpointChangedEventHandler(object sender, double value);

  internal delegate void ThermoCoupleChangedEventHandler(object sender, double value);
}
