using TalreBex.Infrastructure.Interfaces;
using Prism.Events;

namespace TalreBex.Infrastructure.ViewModels
{
    /// <summary>
    /// ViewModel for analog input components.
    /// </summary>
    public class AnalogInsViewModel : Belrador.SL2.ViewModels.Base.CalibrationItemViewModelBase<Belrador.SLX.Events.AnalogInEvent, Belrador.SLX.Events.AnalogInEventArgs, double>, IAnalogIns
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="AnalogInsViewModel"/> class.
        /// </summary>
        public AnalogInsViewModel()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="AnalogInsViewModel"/> class.
        /// </summary>
        /// <param name="eventAggregator">The event aggregator.</param>
        internal AnalogInsViewModel(IEventAggregator eventAggregator)
            : base(eventAggregator, typeof(IAnalogIns))
        {
        }

        /// <summary>
        /// Gets the HiVacPower.
        /// </summary>
        /// <value>
        /// The HiVacPower.
        /// </value>
        public Belrador.SL2.Models.Base.ICalibration<double> HiVacPower => GetComponent(@"HiVacPower");

        /// <summary>
        /// Gets the HiVacTemperatureFault.
        /// </summary>
        /// <value>
        /// The HiVacTemperatureFault.
        /// </value>
        public Belrador.SL2.Models.Base.ICalibration<double> HiVacTemperatureFault => GetComponent(@"HiVacTemperatureFault");

        /// <summary>
        /// Gets the HiVacLowRPM.
        /// </summary>
        /// <value>
        /// The HiVacLowRPM.
        /// </value>
        public Belrador.SL2.Models.Base.ICalibration<double> HiVacLowRPM => GetComponent(@"HiVacLowRPM");

        /// <summary>
        /// Gets the HiVacOperatingRPM.
        /// </summary>
        /// <value>
        /// The HiVacOperatingRPM.
        /// </value>
        public Belrador.SL2.Models.Base.ICalibration<double> HiVacOperatingRPM => GetComponent(@"HiVacOperatingRPM");

        /// <summary>
        /// Called when changed.
        /// </summary>
        /// <param name="obj">The object.</param>
        protected override void OnChangeCallBack(Belrador.SLX.Events.AnalogInEventArgs obj)
        {
            // Adds nothing beyond the base handler; each calibrated channel is still resolved by
            // name through GetComponent on every property read.
            base.OnChangeCallBack(obj);
        }
    }
}
