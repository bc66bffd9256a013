/*
 * Two calibratable pressure sensors; their names match the strings in
 * UnicardComponentNames.PressureSensors.
 */
using Belrador.SL2.Models.Base;

namespace Belrador.SL2.Interfaces
{
  internal interface IPressureSensors : IVirtualPressureSensors
  {
    ICalibrationSetValues<double> PressureSensors1 { get; }

    ICalibrationSetValues<double> PressureSensors2 { get; }
  }
}
