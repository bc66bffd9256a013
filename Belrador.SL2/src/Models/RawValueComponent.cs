/*
 * Double-valued component raising RawValueEvent; unlike the plain ComponentValue subclasses here,
 * it turns on event publishing as soon as it is constructed.
 */
using Belrador.SL2.Models.Base;
using Belrador.SLX.Events;
using Prism.Events;

namespace Belrador.SL2.Models
{
    internal class RawValueComponent : ComponentValue<RawValueEvent, RawValueEventArgs, double>,
        IComponentSetValueNotifyPropertyChanged<double>
    {
        public RawValueComponent(IEventAggregator eventAggregator, byte boardNumber, string key, string name)
            : base(eventAggregator, boardNumber, key, name)
        {
            SetCanPublishEvents(true);
        }
    }
}
