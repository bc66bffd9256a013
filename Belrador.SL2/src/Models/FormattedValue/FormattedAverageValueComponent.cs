/*
 * Holds a board's formatted averaged reading as a double and publishes it through
 * FormattedAverageValueEvent once publishing is enabled.
 */
using Belrador.MVVM.Events;
using Belrador.SL2.Models.Base;
using Prism.Events;

namespace Belrador.SL2.Models.FormattedValue
{
	internal class FormattedAverageValueComponent : ComponentValue<SLX.Events.FormattedAverageValueEvent, SLX.Events.FormattedAverageValueEventArgs, double>
	{
		public FormattedAverageValueComponent(IEventAggregator eventAggregator, byte boardNumber, string key, string name)
			: base(eventAggregator, boardNumber, key, name) { }
	}
}
