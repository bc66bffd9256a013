/*
 * Byte-valued component holding a heater maximum; Heater watches its Value changes and forwards
 * them as HeaterMaxChanged.
 */
using Belrador.SL2.Models.Base;
using Prism.Events;
using Belrador.SLX.Events;
using System.Diagnostics;

namespace Belrador.SL2.Models
{
    [DebuggerStepThrough]
    internal sealed class HeaterMax : ComponentValue<HeaterMaxEvent, HeaterMaxEventArgs, byte>
    {
        public HeaterMax(IEventAggregator eventAggregator, byte boardNumber, string key, string name) :
            base(eventAggregator, boardNumber, key, name) { }
    }
}
