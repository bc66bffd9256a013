/*
 * Base for every board component, adding a board number, a fixed key and a renamable name on top
 * of the event-publishing bindable base. Identity comes from the name and the board number, so a
 * component renamed through SetName compares differently afterwards. ToString gives the board
 * number and then the name, for example "3 Heater".
 */
using Belrador.MVVM.Events;
using Belrador.MVVM.Models.Base;
using Prism.Events;
using System;

namespace Belrador.SL2.Models.Base
{
	[System.Diagnostics.DebuggerStepThrough]
	internal abstract class ComponentBase<TEvent, TEventArgs, TValue> : GenericPubBindableBase<TEvent, TEventArgs, TValue>, IEquatable<ComponentBase<TEvent, TEventArgs, TValue>>, IComponentBase
		where TEvent : PubSubEvent<TEventArgs>, new()
		where TEventArgs : GenericChangedEventArgs<TValue>, IPropertyChangedEventArgs, new()
	{
		public ComponentBase() : base() { }

		public ComponentBase(IEventAggregator eventAggregator, byte boardNumber, string key, string name) : base(eventAggregator)
		{
			Key = key;
			Name = name;
			BoardNumber = boardNumber;
		}

		public byte BoardNumber { get; }
		public string Key { get; }
		public string Name { get; private set; }

		public virtual bool Equals(ComponentBase<TEvent, TEventArgs, TValue> other)
		{
			// Key is not compared, so two components with different keys but the same name and
			// board are equal.
			if (Name == other.Name && BoardNumber == other.BoardNumber)
			{
				return true;
			}
			return false;
		}

		public override string ToString()
		{
			return string.Format("{0} {1}", BoardNumber.ToString(), Name);
		}

		internal void SetName(string name)
		{
			Name = name;
		}
	}
}
