/*
 * Maps component names to default Gain and Zero calibration values, with a lookup by component
 * name.
 */
using Belrador.SL2.Models;
using System.Collections.Generic;

namespace Belrador.SL2.Interfaces
{
    public interface IUnicardCalibrationDefaultSettings
    {
        Dictionary<string, UnicardCalibrationDefaultValues> DefaultSettings { get; }

        UnicardCalibrationDefaultValues GetCalibrationItem(string componentName);
    }
}
