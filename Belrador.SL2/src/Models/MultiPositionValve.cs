/*
 * Integer-valued valve position component that takes all its behaviour from UnicardComponent and
 * adds only a constructor.
 */
using Belrador.SL2.Models.Base;
using Belrador.SLX.Events;
using Prism.Events;

namespace Belrador.SL2.Models
{
    internal class MultiPositionValve : UnicardComponent<MultiPositionValveEvent, MultiPositionValveEventArgs, int>
    {
        public MultiPositionValve(IEventAggregator eventAggregator, byte boardNumber, string key, string name) : base(eventAggregator, boardNumber, key, name)
        {
        }
    }
}
