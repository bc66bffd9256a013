/*
 * Six calibratable analog inputs. Their property names are read by reflection to form
 * UnicardComponentNames.AnalogIns.All.
 */
using Belrador.SL2.Models.Base;

namespace Belrador.SL2.Interfaces
{
  internal interface IAnalogIns : IVirtualAnalogIns
  {
    ICalibrationSetValues<double> AnalogIn1 { get; }

    ICalibrationSetValues<double> AnalogIn2 { get; }

    ICalibrationSetValues<double> AnalogIn3 { get; }

    ICalibrationSetValues<double> AnalogIn4 { get; }

    ICalibrationSetValues<double> AnalogIn5 { get; }

    ICalibrationSetValues<double> AnalogIn6 { get; }
  }
}
