/*
 * Base for board components that adds a settable display name, an average value, a formatted value
 * and a formatted average value. Each of these is its own component, built from the owner's
 * aggregator, board number, key and name. Publishing of the three derived values is switched
 * separately through the Enable and Disable methods. The virtual-component flag can be set only by
 * subclasses.
 */
using Belrador.MVVM.Events;
using Belrador.SL2.Models.AverageValue;
using Belrador.SL2.Models.Base;
using Belrador.SL2.Models.FormattedValue;
using Prism.Events;
using System;
using System.ComponentModel;
using System.Diagnostics;

namespace Belrador.SL2.Models
{
    /// <summary>
    /// DebuggerStepThrough makes the debugger step over this class's members.
    /// </summary>
    [DebuggerStepThrough]
    internal class UnicardComponent<TEvent, TEventArgs, TValue> : ComponentValue<TEvent, TEventArgs, TValue>,
        IEquatable<ComponentValue<TEvent, TEventArgs, TValue>>, IUnicardComponent, IVirtualUnicardComponent
        where TEvent : PubSubEvent<TEventArgs>, new()
        where TEventArgs : GenericChangedEventArgs<TValue>, IPropertyChangedEventArgs, new()
    {
        private readonly AverageValueComponent _AverageValue;
        private readonly FormattedValueComponent _FormattedValue;
        private readonly FormattedAverageValueComponent _FormattedAverageValue;

        public UnicardComponent(IEventAggregator eventAggregator, byte boardNumber, string key, string name) : base(
            eventAggregator, boardNumber, key, name)
        {
            DisplayName = new DisplayName(eventAggregator, boardNumber, key, name);
            _AverageValue = new AverageValueComponent(eventAggregator, boardNumber, key, name);
            _FormattedValue = new FormattedValueComponent(eventAggregator, boardNumber, key, name);
            _FormattedAverageValue = new FormattedAverageValueComponent(eventAggregator, boardNumber, key, name);
        }

        public virtual IComponentSetValue<string> DisplayName { get; }

        /// <summary>
        /// The getters are virtual so subclasses can return other components, but the Enable and
        /// Disable methods always act on the fields built here, not on any override.
        /// </summary>
        public virtual IComponentSetValueNotifyPropertyChanged<double> AverageValue => _AverageValue;

        public virtual IComponentSetValueNotifyPropertyChanged<double> FormattedValue => _FormattedValue;

        public virtual IComponentSetValueNotifyPropertyChanged<double> FormattedAverageValue => _FormattedAverageValue;


        public bool IsVirtualComponent { get; private set; }

        public void EnableAverageValuePublishing()
        {
            _AverageValue.SetCanPublishEvents(true);
        }

        public void DisableAverageValuePublishing()
        {
            _AverageValue.SetCanPublishEvents(false);
        }

        public void EnableFormattedValuePublishing()
        {
            _FormattedValue.SetCanPublishEvents(true);
        }

        public void DisableFormattedValuePublishing()
        {
            _FormattedValue.SetCanPublishEvents(false);
        }

        public void EnableFormattedAverageValuePublishing()
        {
            _FormattedAverageValue.SetCanPublishEvents(true);
        }

        public void DisableFormattedAverageValuePublishing()
        {
            _FormattedAverageValue.SetCanPublishEvents(false);
        }

        /// <summary>
        /// Protected, so only subclasses can mark themselves virtual, as TwoPosValve and
        /// TemperatureZone do from their constructors.
        /// </summary>
        protected void SetIsVirtualComponent(bool value)
        {
            IsVirtualComponent = value;
        }
    }
}
