/*
 * Bool-valued board output component reporting through GCOutEvent; it adds nothing beyond its
 * UnicardComponent base and constructor.
 */
using Belrador.SL2.Models.Base;
using Prism.Events;
using Belrador.SLX.Events;

namespace Belrador.SL2.Models
{
    internal class GCOut : UnicardComponent<GCOutEvent, GCOutEventArgs, bool>
    {
        public GCOut(IEventAggregator eventAggregator, byte boardNumber, string key, string name) :
            base(eventAggregator, boardNumber, key, name) { }
    }
}
