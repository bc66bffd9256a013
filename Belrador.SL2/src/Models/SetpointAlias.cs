/*
 * Double-valued setpoint alias component. Value storage and SetpointAliasEvent publishing are
 * inherited from ComponentValue.
 */
using System.Diagnostics;
using Belrador.SL2.Models.Base;
using Belrador.SLX.Events;
using Prism.Events;

namespace Belrador.SL2.Models
{
    [DebuggerStepThrough]
    internal class SetpointAlias : ComponentValue<SetpointAliasEvent, SetpointAliasEventArgs, double>
    {
        public SetpointAlias(IEventAggregator eventAggregator, byte boardNumber, string key, string name) : base(eventAggregator, boardNumber, key, name)
        {
        }
    }
}
