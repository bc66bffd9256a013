/*
 * Exposes two auxiliary temperature zones, Aux1 and Aux2, each holding double values.
 */
using Belrador.SL2.Interfaces;

namespace TalreBex.Infrastructure.Interfaces
{
    public interface ITemperatureZones
    {
        ITemperatureZone<double> Aux1 { get; }
        ITemperatureZone<double> Aux2 { get; }
    }
}
