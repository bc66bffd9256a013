/*
 * Base for board components that carry calibration. Each instance builds its own Gain, Zero and
 * raw-value components, all sharing its board number, key and name, and seeds the gain and zero
 * from the supplied defaults. The calibration interfaces get their average and formatted values
 * from the inherited UnicardComponent members. GetCalibrationItem copies the current state into
 * the serializable CalibrationItem form.
 */
using Belrador.MVVM.Events;
using Belrador.SL2.Interfaces;
using Belrador.SL2.Models.Serializable;
using Prism.Events;
using System;

namespace Belrador.SL2.Models.Base
{
	internal abstract class ComponentCalibration<TEvent, TEventArgs, TValue> : UnicardComponent<TEvent, TEventArgs, TValue>, IEquatable<ComponentCalibration<TEvent, TEventArgs, TValue>>, ICalibrationItems, ICalibrationSetValues<TValue>
		where TEvent : PubSubEvent<TEventArgs>, new()
		where TEventArgs : GenericChangedEventArgs<TValue>, IPropertyChangedEventArgs, new()
	{
		private readonly Gain _Gain;
		private readonly Zero _Zero;
		private readonly RawValueComponent _RawValue;

		public ComponentCalibration(IEventAggregator eventAggregator, byte boardNumber, string key, string name, IUnicardCalibrationDefaultValues calDefault) : base(eventAggregator, boardNumber, key, name)
		{
			_Gain = new Gain(eventAggregator, boardNumber, key, name, calDefault.Gain);
			_Zero = new Zero(eventAggregator, boardNumber, key, name, calDefault.Zero);
			_RawValue = new RawValueComponent(eventAggregator, boardNumber, key, name);
		}

		IComponentValue<double> ICalibration<TValue>.AverageValue => AverageValue;

		public ICalibrationItem<int> Gain { get { return _Gain; } }
		public ICalibrationItem<int> Zero { get { return _Zero; } }
		public IComponentValue<double> RawValue { get { return _RawValue; } }

		IComponentValue<double> ICalibration<TValue>.FormattedValue => FormattedValue;

		IComponentValue<double> ICalibration<TValue>.FormattedAverageValue => FormattedAverageValue;

		public virtual bool Equals(ComponentCalibration<TEvent, TEventArgs, TValue> other)
		{
			// Unlike the base comparison, the current Value must also match.
			if (Name == other.Name && BoardNumber == other.BoardNumber && Value.Equals(other.Value))
			{
				return true;
			}
			return false;
		}

		public bool SetRawValue(TValue value)
		{
			// The value is converted by way of its string form; text that does not parse as a
			// double returns false and leaves the raw value unchanged.
			if (double.TryParse(value.ToString(), out double doubleValue))
			{
				return _RawValue.SetValue(doubleValue);
			}
			return false;
		}

		internal CalibrationItem GetCalibrationItem()
		{
			// Takes the applied Gain and Zero values, not any setpoints that are still pending.
			return new CalibrationItem()
			{
				Key = Key,
				DisplayName = DisplayName.Value,
				BoardNumber = BoardNumber,
				Gain = Gain.Value,
				Zero = Zero.Value
			};
		}
	}
}
