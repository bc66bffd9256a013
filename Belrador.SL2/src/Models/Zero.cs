/*
 * Calibration zero offset with a staged edit. Setpoint holds a pending value, ApplySetpoint copies
 * it into Value, and LoadSetpoint copies Value back. SetToDefaultValue resets both. Publishing is
 * always on for this component.
 */
using Belrador.SL2.Models.Base;
using Prism.Events;

namespace Belrador.SL2.Models
{
	[System.Diagnostics.DebuggerStepThrough]
	internal class Zero : ComponentValue<SLX.Events.ZeroEvent, SLX.Events.ZeroEventArgs, int>, ICalibrationItem<int>
	{
		private Setpoint _Setpoint;
		private readonly int _DefaultValue;
		public Zero(IEventAggregator eventAggregator, byte boardNumber, string key, string name, int defaultValue)
			: base(eventAggregator, boardNumber, key, name)
		{
			_Setpoint = new Setpoint(eventAggregator, boardNumber, key, name);
			// Publishing is enabled before the default is applied, so the initial value is
			// published, and _Setpoint must already exist because SetToDefaultValue writes to it.
			SetCanPublishEvents(true);
			_DefaultValue = defaultValue;
			SetToDefaultValue();
		}

		public int Setpoint
		{
			get { return _Setpoint.Value; }
			set
			{
				if (_Setpoint.SetValue(value))
				{
					RaisePropertyChanged();
				}
			}
		}

		public void SetSetpointToDefaultValue()
		{
			Setpoint = _DefaultValue;
		}

		public bool SetpointWillChangeValue
		{
			get
			{
				return Setpoint != Value;
			}
		}

		public void ApplySetpoint()
		{
			SetValue(_Setpoint.Value);
		}

		public void LoadSetpoint()
		{
			Setpoint = Value;
		}

		public bool SetToDefaultValue()
		{
			// Returns whether Value changed, but the setpoint is realigned in either case.
			bool returnValue = SetValue(_DefaultValue);
			LoadSetpoint();

			return returnValue;
		}
	}
}
