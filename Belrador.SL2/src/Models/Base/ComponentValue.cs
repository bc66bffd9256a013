/*
 * Stores a component's typed value and announces changes in two ways: as a WPF property change and
 * as a Prism event built from the value, board number, name and key. Publishing is off until
 * SetCanPublishEvents(true) is called. SetValue notifies only when the value actually changes,
 * while Refresh republishes the current value regardless.
 */
using Belrador.MVVM.Events;
using Belrador.MVVM.Models;
using Belrador.SL2.Interfaces;
using Prism.Events;
using System;

namespace Belrador.SL2.Models.Base
{
	internal abstract class ComponentValue<TEvent, TEventArgs, TValue> : ComponentBase<TEvent, TEventArgs, TValue>, IEquatable<ComponentValue<TEvent, TEventArgs, TValue>>, IRefreshable, ICanPublishEvents, IComponentSetValueNotifyPropertyChanged<TValue>
				 where TEvent : PubSubEvent<TEventArgs>, new()
		where TEventArgs : GenericChangedEventArgs<TValue>, IPropertyChangedEventArgs, new()
	{
		private TValue _Value;

		public ComponentValue() : base() { }

		public ComponentValue(IEventAggregator eventAggregator, byte boardNumber, string key, string name) : base(eventAggregator, boardNumber, key, name) { }

		public virtual bool CanPublishEvents { get; private set; }

		public virtual TValue Value
		{
			get { return _Value; }
		}

		public virtual bool Equals(ComponentValue<TEvent, TEventArgs, TValue> other)
		{
			if (Name == other.Name && BoardNumber == other.BoardNumber && Value.Equals(other.Value))
			{
				return true;
			}
			return false;
		}

		public override string ToString()
		{
			return string.Format("[{0}][{1}][{2}] Can Publish?[{3}]", BoardNumber, Key, Name, CanPublishEvents);
		}

		public virtual void Refresh()
		{
			PublishEvent(Value);
		}

		public virtual void SetCanPublishEvents(bool value)
		{
			CanPublishEvents = value;
		}

		public virtual bool SetValue(TValue value)
		{
			// The property change is first raised under the component's Name, and then a second
			// notification is raised for Value.
			if (SetProperty(ref _Value, value, Name))
			{
				RaisePropertyChanged(nameof(Value));
				PublishEvent(value);
				return true;
			}
			return false;
		}

		protected virtual void PublishEvent(TValue value)
		{
			// CanPublishEvents starts false, so SetValue and Refresh publish nothing until
			// SetCanPublishEvents(true) is called.
			if (CanPublishEvents == false)
			{
				return;
			}

			// TEventArgs must have a constructor taking (value, board number, name, key) in this
			// order; the new() constraint alone does not guarantee one, and Activator throws when
			// none matches.
			TEventArgs e = (TEventArgs)Activator.CreateInstance(typeof(TEventArgs), new object[] { value, BoardNumber, Name, Key });
			RaiseEvent(e);
		}
	}
}
