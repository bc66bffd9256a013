/*
 * Groups four physical temperature zones with the two virtual ones inherited from
 * IVirtualTemperatureZones, six settable zones in all.
 */
using Belrador.SL2.Models.Base;

namespace Belrador.SL2.Interfaces
{
    internal interface ITemperatureZones
        : IVirtualTemperatureZones
    {
        IComponentSetValue<double> TemperatureZone1 { get; }

        IComponentSetValue<double> TemperatureZone2 { get; }

        IComponentSetValue<double> TemperatureZone3 { get; }

        IComponentSetValue<double> TemperatureZone4 { get; }
    }
}
