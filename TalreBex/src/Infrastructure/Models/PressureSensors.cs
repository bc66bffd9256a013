using TalreBex.Infrastructure.Interfaces;
using Belrador.SL2.Controllers;
using Belrador.SL2.Models.Base;

namespace TalreBex.Infrastructure.Models
{
    /// <summary>
    /// Pressure sensor access plus bulk calibration operations covering every sensor the controller
    /// reports, not only the two named ones.
    /// </summary>
    internal class PressureSensors : IPressureSensors
    {
        private readonly UnicardController _UnicardController;

        internal PressureSensors(UnicardController controller)
        {
            _UnicardController = controller;
        }

        /// <summary>
        /// Gets the psia sensor.
        /// </summary>
        /// <value>
        /// The psia sensor.
        /// </value>
        public ICalibration<double> PsiaSensor => _UnicardController.GetPressureSensor(@"PsiaSensor");

        /// <summary>
        /// Gets the tor sensor.
        /// </summary>
        /// <value>
        /// The tor sensor.
        /// </value>
        public ICalibration<double> MTorrSensor => _UnicardController.GetPressureSensor(@"MTorrSensor");

        /// <summary>
        /// Loads all calibration setpoints.
        /// </summary>
        public void LoadAllCalibrationSetpoints()
        {
            foreach (var p in _UnicardController.GetPressureSensors())
            {
                // For each sensor, gain is handled before zero; the same order is used in
                // ApplyAllCalibrationSetpoints.
                p.Gain.LoadSetpoint();
                p.Zero.LoadSetpoint();
            }
        }

        /// <summary>
        /// Applies all calibration setpoints.
        /// </summary>
        public void ApplyAllCalibrationSetpoints()
        {
            // Applies the stored gain and zero values to every sensor; a failure partway leaves
            // the remaining sensors unchanged.
            foreach (var p in _UnicardController.GetPressureSensors())
            {
                p.Gain.ApplySetpoint();
                p.Zero.ApplySetpoint();
            }
        }
    }
}
