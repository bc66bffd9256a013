/*
 * Two settable virtual temperature zones; unlike the other virtual groups, this is not an
 * IGroupController.
 */
using Belrador.SL2.Models.Base;

namespace Belrador.SL2.Interfaces
{
    internal interface IVirtualTemperatureZones
    {
        IComponentSetValue<double> VirtualTemperatureZone1 { get; }

        IComponentSetValue<double> VirtualTemperatureZone2 { get; }
    }
}
