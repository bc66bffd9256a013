/*
 * Boolean LED component that, when set through IComponentSetValue, also publishes a SolenoidEvent
 * carrying the same value, board number, name and key.
 */
using System.Diagnostics;
using Belrador.SL2.Interfaces;
using Belrador.SL2.Models.Base;
using Belrador.SLX.Events;
using Prism.Events;

namespace Belrador.SL2.Models
{
    [DebuggerStepThrough]
    internal class LED : UnicardComponent<LEDEvent, LEDEventArgs, bool>, IComponentSetValue<bool>
    {
        public LED(IEventAggregator eventAggregator, byte boardNumber, string key, string name) : base(eventAggregator, boardNumber, key, name)
        {
        }

        /// <summary>
        /// As an explicit interface member, this runs only when called through an
        /// IComponentSetValue&lt;bool&gt; reference. The extra SolenoidEvent goes out only when the
        /// base call returns true and an aggregator exists.
        /// </summary>
        bool IComponentSetValue<bool>.SetValue(bool value)
        {
            bool ret = base.SetValue(value);
            if (ret)
            {
                var local = EventAggregator;
                if (local == null)
                {
                    return ret;
                }

                local
                    .GetEvent<SolenoidEvent>()
                    .Publish(new SolenoidEventArgs(value, BoardNumber, Name, Key));
            }

            return ret;
        }
    }
}
