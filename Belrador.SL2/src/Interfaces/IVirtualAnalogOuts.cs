/*
 * Group controller with two settable byte-valued virtual analog outputs.
 */
using Belrador.SL2.Models.Base;

namespace Belrador.SL2.Interfaces
{
    internal interface IVirtualAnalogOuts : IGroupController
    {
        IComponentSetValue<byte> VirtualAnalogOut1 { get; }

        IComponentSetValue<byte> VirtualAnalogOut2 { get; }
    }
}
