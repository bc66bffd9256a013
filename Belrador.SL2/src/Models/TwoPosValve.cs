/*
 * Two-position boolean board component raising SolenoidEvent; the constructor only sets the
 * virtual-component flag, and all other behavior comes from UnicardComponent.
 */
using Belrador.SL2.Models.Base;
using Belrador.SLX.Events;
using Prism.Events;
using System.Diagnostics;

namespace Belrador.SL2.Models
{
    [DebuggerStepThrough]
    internal sealed class TwoPosValve : UnicardComponent<SolenoidEvent, SolenoidEventArgs, bool>,
        IComponentValue<bool>, IComponentSetValue<bool>
    {
        public TwoPosValve(IEventAggregator eventAggregator, byte boardNumber, string key, string name,
            bool virtualComponent = false) : base(eventAggregator, boardNumber, key, name)
        {
            SetIsVirtualComponent(virtualComponent);
        }
    }
}
