/*
 * Boolean board component raising MPOSBitEvent; it inherits display name, average and formatted
 * values from UnicardComponent and adds no behavior.
 */
using Belrador.SL2.Models.Base;
using Belrador.SLX.Events;
using Prism.Events;
using System.Diagnostics;

namespace Belrador.SL2.Models
{
    [DebuggerStepThrough]
    internal class MPOSBit : UnicardComponent<MPOSBitEvent, MPOSBitEventArgs, bool>, IComponentValue<bool>,
        IComponentSetValue<bool>
    {
        public MPOSBit(IEventAggregator eventAggregator, byte boardNumber, string key, string name) : base(
            eventAggregator, boardNumber, key, name)
        {
        }
    }
}
