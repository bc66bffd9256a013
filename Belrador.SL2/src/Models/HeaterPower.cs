/*
 * Byte-valued heater power component. Storage and HeaterPowerEvent publishing come from
 * ComponentValue, and the class adds only its constructor.
 */
using System.Diagnostics;
using Belrador.SL2.Models.Base;
using Belrador.SLX.Events;
using Prism.Events;

namespace Belrador.SL2.Models
{
    [DebuggerStepThrough]
    internal class HeaterPower : ComponentValue<HeaterPowerEvent, HeaterPowerEventArgs, byte>
    {
        public HeaterPower(IEventAggregator eventAggregator, byte boardNumber, string key, string name) : base(eventAggregator, boardNumber, key, name)
        {
        }
    }
}
