/*
 * Holds a board's averaged double reading and publishes it through AverageValueEvent once
 * publishing is enabled, using the shared ComponentValue behaviour.
 */
using Belrador.SL2.Models.Base;
using Prism.Events;

namespace Belrador.SL2.Models.AverageValue
{
	internal class AverageValueComponent : ComponentValue<SLX.Events.AverageValueEvent, SLX.Events.AverageValueEventArgs, double>
	{
		public AverageValueComponent(IEventAggregator eventAggregator, byte boardNumber, string key, string name)
			: base(eventAggregator, boardNumber, key, name)
		{ }
	}
}
