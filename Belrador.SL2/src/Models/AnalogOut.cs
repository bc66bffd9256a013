/*
 * Models a byte-valued output on a board that can also be driven and read as a bool through
 * IComponentSetValue<bool>. A bool write is converted to a byte and stored through the base
 * SetValue. Only when that reports success is a SolenoidEvent published, carrying the stored value
 * read back as a bool.
 */
using Belrador.Common.Functions.Converters;
using Belrador.SL2.Models.Base;
using Prism.Events;
using Belrador.SLX.Events;
using System.Diagnostics;

namespace Belrador.SL2.Models
{
    [DebuggerStepThrough]
    internal class AnalogOut : UnicardComponent<AnalogOutEvent, AnalogOutEventArgs, byte>, IComponentSetValue<bool>
    {
        public AnalogOut(IEventAggregator eventAggregator, byte boardNumber, string key, string name, bool virtualComponent = false) :
            base(eventAggregator, boardNumber, key, name)
        {
            SetIsVirtualComponent(virtualComponent);
        }

        bool IComponentSetValue<bool>.SetValue(bool value)
        {
            var ret = SetValue(ConvertTo.BoolToByte(value));
            if (ret)
                EventAggregator?.GetEvent<SolenoidEvent>().Publish(new SolenoidEventArgs(ConvertTo.ByteToBool(Value), BoardNumber, Name, Key));
            return ret;
        }

        bool IComponentValue<bool>.Value { get => ConvertTo.ByteToBool(Value); }
    }
}
