/*
 * Holds a board's formatted reading as a double and publishes it through FormattedValueEvent once
 * publishing is enabled.
 */
using Belrador.MVVM.Events;
using Belrador.SL2.Models.Base;
using Prism.Events;

namespace Belrador.SL2.Models.FormattedValue
{
	internal class FormattedValueComponent : ComponentValue<SLX.Events.FormattedValueEvent, SLX.Events.FormattedValueEventArgs, double>
	{
		public FormattedValueComponent(IEventAggregator eventAggregator, byte boardNumber, string key, string name)
			: base(eventAggregator, boardNumber, key, name) { }
	}
}
