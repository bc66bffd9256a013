/*
 * String component holding a display name. It starts with its own name as the value, and that
 * value is set before event publishing is turned on.
 */
using Belrador.SL2.Interfaces;
using Belrador.SL2.Models.Base;
using Belrador.SLX.Events;
using Prism.Events;

namespace Belrador.SL2.Models
{
    internal class DisplayName : ComponentValue<DisplayNameEvent, DisplayNameEventArgs, string>, IComponentSetValue<string>
    {
        public DisplayName(IEventAggregator eventAggregator, byte boardNumber, string key, string name) : base(eventAggregator, boardNumber, key, name)
        {
            SetValue(name);
            SetCanPublishEvents(true);
        }
    }
}
