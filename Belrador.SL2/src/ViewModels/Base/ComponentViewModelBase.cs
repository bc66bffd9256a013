/*
 * Tracks one value of a component on a given board from published change events. The base class
 * passes each event to OnChangeCallBack, which copies the event's value into Value only when its
 * property name and board number both match this instance. Key is stored but plays no part in that
 * matching. Derived view models read Value; nothing outside OnChangeCallBack can write it.
 */
using Belrador.MVVM.Events;
using Belrador.MVVM.ViewModels.Base;
using Belrador.SLX.Events.Base;
using Prism.Events;
using System;

namespace Belrador.SL2.ViewModels.Base
{
    public class ComponentViewModelBase<TEvent, TEventArgs, TValue>
        : SubViewModelBase<TEvent, TEventArgs>
        where TEvent : PubSubEvent<TEventArgs>, new()
        where TEventArgs : EventArgs, IGenericChangedEventArgs<TValue>, IComponentEventArgs<TValue>, new()
    {
        private TValue _Value;

        public ComponentViewModelBase(IEventAggregator eventAggregator, byte boardNumber, string key, string name) : base(eventAggregator, true)
        {
            Key = key;
            Name = name;
            BoardNumber = boardNumber;
        }

        public byte BoardNumber { get; private set; }

        public string Key { get; private set; }

        public string Name { get; private set; }

        /// <summary>
        /// Written only through SetProperty in OnChangeCallBack, so every update goes through the
        /// base class's property-change path.
        /// </summary>
        protected TValue Value
        {
            get
            {
                return _Value;
            }
            private set
            {
                SetProperty(ref _Value, value);
            }
        }

        protected override void OnChangeCallBack(TEventArgs e)
        {
            // Same-named values from other boards are ignored.
            if (Name == e.PropertyName && BoardNumber == e.BoardNumber) Value = e.Value;
        }
    }
}
