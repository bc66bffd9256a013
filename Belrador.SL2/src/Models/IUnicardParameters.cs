/*
 * Bundles one board's number, Prism event aggregator, map, settings, calibration and log
 * directories, and default calibration settings in one read-only interface.
 */
using Belrador.SL2.Interfaces;
using Belrador.SL2.Models.Base;
using Prism.Events;

namespace Belrador.SL2.Models
{
    public interface IUnicardParameters
    {
        byte BoardNumber { get; }

        IEventAggregator EventAggregator { get; }

        MapBase Map { get; }

        string SettingsDirectory { get; }

        string CalibrationDirectory { get; }

        string LogDirectory { get; }

        IUnicardCalibrationDefaultSettings DefaultSettings { get; }
    }
}
