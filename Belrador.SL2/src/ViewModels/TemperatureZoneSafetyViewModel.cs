/*
 * Safety view model that adds nothing to its base and passes the aggregator and component name
 * straight through.
 */
using Belrador.SL2.ViewModels.Base;
using Prism.Events;

namespace Belrador.SL2.ViewModels
{
    public class TemperatureZoneSafetyViewModel : SafetyViewModelBase
    {
        public TemperatureZoneSafetyViewModel(IEventAggregator eventAggregator, string componentName)
            : base(eventAggregator, componentName)
        {
        }
    }
}
