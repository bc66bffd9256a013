/*
 * Six settable byte analog outputs. Their property names are read by reflection to form
 * UnicardComponentNames.AnalogOuts.All.
 */
using Belrador.SL2.Models.Base;

namespace Belrador.SL2.Interfaces
{
  internal interface IAnalogOuts : IVirtualAnalogOuts
  {
    IComponentSetValue<byte> AnalogOut1 { get; }

    IComponentSetValue<byte> AnalogOut2 { get; }

    IComponentSetValue<byte> AnalogOut3 { get; }

    IComponentSetValue<byte> AnalogOut4 { get; }

    IComponentSetValue<byte> AnalogOut5 { get; }

    IComponentSetValue<byte> AnalogOut6 { get; }
  }
}
