/*
 * Boolean board component raising DataReceivedEvent through the shared event aggregator; all
 * behavior comes from ComponentValue, and this class only fixes the event and argument types.
 */
using Belrador.SL2.Models.Base;
using Belrador.SLX.Events;
using Prism.Events;
using System.Diagnostics;

namespace Belrador.SL2.Models
{
    [DebuggerStepThrough]
    internal class DataReceived : ComponentValue<DataReceivedEvent, SLX.Events.DataReceivedEventArgs, bool>,
        IComponentValue<bool>, IComponentSetValue<bool>
    {
        public DataReceived(IEventAggregator eventAggregator, byte boardNumber, string key, string name) : base(
            eventAggregator, boardNumber, key, name)
        {
        }
    }
}
