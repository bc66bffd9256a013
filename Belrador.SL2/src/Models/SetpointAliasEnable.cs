/*
 * Boolean component for enabling the setpoint alias. It publishes SetpointAliasEnabledEvent
 * through ComponentValue and has no behaviour of its own.
 */
using System.Diagnostics;
using Belrador.SL2.Models.Base;
using Belrador.SLX.Events;
using Prism.Events;

namespace Belrador.SL2.Models
{
    [DebuggerStepThrough]
    internal class SetpointAliasEnable : ComponentValue<SetpointAliasEnabledEvent, SetpointAliasEnabledEventArgs, bool>
    {
        public SetpointAliasEnable(IEventAggregator eventAggregator, byte boardNumber, string key, string name) : base(eventAggregator, boardNumber, key, name)
        {
        }
    }
}
