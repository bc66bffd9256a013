/*
 * Bool-valued board input component reporting through GCInEvent; all behavior comes from its
 * UnicardComponent base.
 */
using Belrador.SL2.Models.Base;
using Prism.Events;
using Belrador.SLX.Events;

namespace Belrador.SL2.Models
{
    internal class GCIn : UnicardComponent<GCInEvent, GCInEventArgs, bool>
    {
        public GCIn(IEventAggregator eventAggregator, byte boardNumber, string key, string name) :
            base(eventAggregator, boardNumber, key, name) { }
    }
}
