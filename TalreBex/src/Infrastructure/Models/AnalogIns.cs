using TalreBex.Infrastructure.Interfaces;
using Belrador.MVVM.Models;
using Belrador.SL2.Controllers;
using Belrador.SL2.Models.Base;

namespace TalreBex.Infrastructure.Models
{
    /// <summary>
    /// Thin wrapper over the controller: each property looks up its named analog channel on every
    /// read and keeps no state.
    /// </summary>
    internal class AnalogIns : IAnalogIns, IRefreshable
    {
        #region Private Fields
        
        private readonly UnicardController _UnicardController;
        #endregion

        #region C&DTORs

        internal AnalogIns(UnicardController controller)
        {
            _UnicardController = controller;
        }
        #endregion

        /// <summary>
        /// Gets the HiVacPower.
        /// </summary>
        /// <value>
        /// The HiVacPower.
        /// </value>
        public ICalibration<double> HiVacPower => _UnicardController.GetAnalogIn(@"HiVacPower");

        /// <summary>
        /// Gets the HiVacTemperatureFault.
        /// </summary>
        /// <value>
        /// The HiVacTemperatureFault.
        /// </value>
        public ICalibration<double> HiVacTemperatureFault => _UnicardController.GetAnalogIn(@"HiVacTemperatureFault");

        /// <summary>
        /// Gets the HiVacLowRPM.
        /// </summary>
        /// <value>
        /// The HiVacLowRPM.
        /// </value>
        public ICalibration<double> HiVacLowRPM => _UnicardController.GetAnalogIn(@"HiVacLowRPM");

        /// <summary>
        /// Gets the HiVacOperatingRPM.
        /// </summary>
        /// <value>
        /// The HiVacOperatingRPM.
        /// </value>
        public ICalibration<double> HiVacOperatingRPM => _UnicardController.GetAnalogIn(@"HiVacOperatingRPM");

        /// <summary>
        /// Refreshes this instance.
        /// </summary>
        public void Refresh()
        {
            // Assumes every analog input implements IRefreshable; any that does not throws
            // InvalidCastException.
            foreach (var analogIn in _UnicardController.GetAnalogIns())
                ((IRefreshable)analogIn).Refresh();
        }
    }
}
