/*
 * Read-only view of instrument configuration: the E3100 and two auxiliary configurations, the
 * instrument identifier, three feature switches, low-RPM and isolation-drift limits, autostart
 * status and the mTorr levels for turning high vacuum on and off.
 */
using TalreBex.Infrastructure.Enums;

namespace TalreBex.Modules.Configuration.Models
{
    internal interface IConfigurationModel
    {
        E3100Configuration E3100Configuration { get; }
        AuxConfiguration Aux1Configuration { get; }
        AuxConfiguration Aux2Configuration { get; }
        string InstrumentId { get; }
        bool IsHighVacAutoStartEnabled { get; }
        bool IsKeepOvenOnAfterRunEnabled { get; }
        bool IsPlayNotificationSoundEnabled { get; }
        MaxLowRPMDuration MaxLowRPMDuration { get; }
        double MaxMTorrDriftDuringIsolation { get; }
        Autostart AutostartStatus { get; }
        double HighVacOffMTorr { get; }
        double HighVacOnMTorr { get; }
    }
}
