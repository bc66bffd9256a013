/*
 * Calibration defaults keyed by component name. A name with no entry gets a new value set with
 * gain 1200 and zero 180. AddDefaultCalibrationItems is virtual and empty here, so the dictionary
 * stays empty unless a subclass or caller fills it.
 */
using Belrador.SL2.Interfaces;
using System.Collections.Generic;

namespace Belrador.SL2.Models
{
    public class UnicardCalibrationDefaultSettings : IUnicardCalibrationDefaultSettings
    {
        public UnicardCalibrationDefaultSettings()
        {
            DefaultSettings = new Dictionary<string, UnicardCalibrationDefaultValues>();
        }

        public Dictionary<string, UnicardCalibrationDefaultValues> DefaultSettings { get; }

        public UnicardCalibrationDefaultValues GetCalibrationItem(string componentName)
        {
            if (DefaultSettings.ContainsKey(componentName))
                return DefaultSettings[componentName];
            return new UnicardCalibrationDefaultValues();
        }

        public virtual void AddDefaultCalibrationItems()
        {
        }
    }
}
