/*
 * Carries the settings a Unicard controller is built with: board and COM port numbers, the
 * calibration, log and settings directories, test mode, the component map, calibration defaults,
 * the GC configuration and the event aggregator.
 */
using Belrador.SL2.Interfaces;
using Belrador.SL2.Models;
using Belrador.SL2.Models.Base;
using Prism.Events;

namespace Belrador.SL2.Controllers
{
    public class UnicardControllerParameters : IUnicardControllerParameters, IUnicardParameters
    {
        public byte BoardNumber { get; set; }
        public string CalibrationDirectory { get; set; }
        public byte Comport { get; set; }
        public IUnicardCalibrationDefaultSettings DefaultSettings { get; set; }
        public IEventAggregator EventAggregator { get; set; }
        public IGCConfiguration GCConfiguration { get; set; }
        public bool IsTestMode { get; set; }
        public string LogDirectory { get; set; }
        public MapBase Map { get; set; }
        public string SettingsDirectory { get; set; }
    }
}
