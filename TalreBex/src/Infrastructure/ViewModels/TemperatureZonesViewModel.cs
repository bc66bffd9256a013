using TalreBex.Infrastructure.Interfaces;
using Prism.Events;

namespace TalreBex.Infrastructure.ViewModels
{
    public class TemperatureZonesViewModel : Belrador.SL2.ViewModels.Base.TemperatureZoneViewModelBase, ITemperatureZones
    {
        public TemperatureZonesViewModel()
        {
        }

        /// <summary>
        /// Takes the concrete EventAggregator type instead of IEventAggregator, so it cannot be
        /// given any other implementation.
        /// </summary>
        internal TemperatureZonesViewModel(EventAggregator eventAggregator)
            : base(eventAggregator, typeof(ITemperatureZones))
        {
        }

        /// <summary>
        /// Gets the aux1.
        /// </summary>
        /// <value>
        /// The aux1.
        /// </value>
        public Belrador.SL2.Interfaces.ITemperatureZone<double> Aux1 => GetComponent(@"Aux1");

        /// <summary>
        /// Gets the aux2.
        /// </summary>
        /// <value>
        /// The aux2.
        /// </value>
        public Belrador.SL2.Interfaces.ITemperatureZone<double> Aux2 => GetComponent(@"Aux2");
    }
}
