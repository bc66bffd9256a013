/*
 * Settable holder for the values needed to set up one unicard: board number, event aggregator,
 * map, directories and default calibration settings. No checks are made.
 */
using Belrador.SL2.Interfaces;
using Belrador.SL2.Models.Base;
using Prism.Events;

namespace Belrador.SL2.Models
{
    public class UnicardParameters : IUnicardParameters
    {
        public byte BoardNumber { get; set; }
        public IEventAggregator EventAggregator { get; set; }
        public MapBase Map { get; set; }
        public string SettingsDirectory { get; set; }
        public string CalibrationDirectory { get; set; }
        public string LogDirectory { get; set; }
        public IUnicardCalibrationDefaultSettings DefaultSettings { get; set; }
    }
}
