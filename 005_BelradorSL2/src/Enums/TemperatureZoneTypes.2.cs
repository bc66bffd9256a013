namespace Belrador.SL2.Enums
{
  /// <summary>
  /// Numeric values are set explicitly, so stored or transmitted values remain stable if members
  /// are reordered.
  /// </summary>
  public enum TemperatureZoneTypes
  {
    Heater = 0,
    Cryo = 1,
    Valve = 2,
    Pid = 3,
  }
}
