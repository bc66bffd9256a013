/*
 * Calibrated voltage reading that scales every incoming value by ValueMultiple before storing it.
 * Example: with a multiple of 2, SetValue(1.5) stores 3.0. The multiple starts at 1.
 */
using Belrador.SL2.Interfaces;
using Belrador.SL2.Models.Base;
using Prism.Events;

namespace Belrador.SL2.Models
{
	[System.Diagnostics.DebuggerStepThrough]
	internal class VoltageSensor : ComponentCalibration<SLX.Events.VoltageSensorEvent, SLX.Events.VoltageSensorEventArgs, double>, IVoltageSensorConfig
	{
		public VoltageSensor(IEventAggregator eventAggregator, byte boardNumber, string key, string name, IUnicardCalibrationDefaultValues defaultCal)
			: base(eventAggregator, boardNumber, key, name, defaultCal)
		{
			ValueMultiple = 1;
		}

		public double ValueMultiple { get; private set; }

		public override bool SetValue(double value)
		{
			return base.SetValue(value * ValueMultiple);
		}

		/// <summary>
		/// Changing the multiple does not rescale the stored value; only later SetValue calls use
		/// it.
		/// </summary>
		public void SetValueMultiple(double value)
		{
			ValueMultiple = value;
		}
	}
}
