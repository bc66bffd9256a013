using TalreBex.Infrastructure.Interfaces;
using Prism.Events;

namespace TalreBex.Infrastructure.ViewModels
{
    /// <summary>
    /// Indicator lights share the solenoid event type with the valves and are read by name in the
    /// same way.
    /// </summary>
    public class LEDsViewModel : Belrador.SL2.ViewModels.Base.ComponentsViewModelBase<Belrador.SLX.Events.SolenoidEvent, Belrador.SLX.Events.SolenoidEventArgs, bool>, ILEDs
    {
        #region C&DTORs

        public LEDsViewModel()
        {
        }

        internal LEDsViewModel(IEventAggregator eventAggregator)
            : base(eventAggregator, typeof(ILEDs))
        {
        }

        #endregion

        /// <summary>
        /// Gets a value indicating whether this instance is cleaning light on.
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance is cleaning light on; otherwise, <c>false</c>.
        /// </value>
        public bool IsCleaningLightOn => GetComponent(@"IsCleaningLightOn").Value;

        /// <summary>
        /// Gets a value indicating whether this instance is leak check light on.
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance is leak check light on; otherwise, <c>false</c>.
        /// </value>
        public bool IsLeakCheckLightOn => GetComponent(@"IsLeakCheckLightOn").Value;
    }
}
