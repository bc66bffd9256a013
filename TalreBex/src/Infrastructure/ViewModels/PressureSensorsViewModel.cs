using System.ComponentModel;
using TalreBex.Infrastructure.Interfaces;
using Prism.Events;

namespace TalreBex.Infrastructure.ViewModels
{
    /// <summary>
    /// Exposes the two pressure sensors together with formatted display strings that depend on both
    /// readings.
    /// </summary>
    public class PressureSensorsViewModel : Belrador.SL2.ViewModels.Base.CalibrationItemViewModelBase<Belrador.SLX.Events.PressureSensorEvent, Belrador.SLX.Events.PressureSensorEventArgs, double>, IPressureSensors
    {
        private bool _Disposed;

        public PressureSensorsViewModel()
        {
        }

        internal PressureSensorsViewModel(IEventAggregator eventAggregator)
            : base(eventAggregator, typeof(IPressureSensors))
        {
            // At design time the sensor subscriptions are skipped, so the display strings are
            // never refreshed.
            if (IsDesignTime)
                return;

            Initialize();
        }

        public Belrador.SL2.Models.Base.ICalibration<double> PsiaSensor => GetComponent(@"PsiaSensor");

        public Belrador.SL2.Models.Base.ICalibration<double> MTorrSensor => GetComponent(@"MTorrSensor");

        /// <summary>
        /// Gets the psia display.
        /// </summary>
        /// <value>
        /// The psia display.
        /// </value>
        public string PsiaDisplay => E3100PressureDisplay.PsiaValue(MTorrSensor.Value, PsiaSensor.Value);

        /// <summary>
        /// Gets the m torr display.
        /// </summary>
        /// <value>
        /// The m torr display.
        /// </value>
        public string MTorrDisplay => E3100PressureDisplay.MTorrValue(MTorrSensor.Value);

        private void Initialize()
        {
            SubscribeToEvents();
        }
        
        private void SubscribeToEvents()
        {
            // The null checks cover sensors that GetComponent could not supply; if a sensor is
            // null, its display property throws when it is read.
            if (PsiaSensor != null)
                PsiaSensor.PropertyChanged += PsiaSensor_PropertyChanged;

            if (MTorrSensor != null)
                MTorrSensor.PropertyChanged += MTorrSensor_PropertyChanged;
        }

        private void UnsubscribeFromEvents()
        {
            if (PsiaSensor != null)
                PsiaSensor.PropertyChanged -= PsiaSensor_PropertyChanged;

            if (MTorrSensor != null)
                MTorrSensor.PropertyChanged -= MTorrSensor_PropertyChanged;
        }

        /// <summary>
        /// Handles the PropertyChanged event of the PsiaSensor control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="PropertyChangedEventArgs"/> instance containing the event data.</param>
        private void PsiaSensor_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            RaisePropertyChanged(@"PsiaDisplay");
        }

        /// <summary>
        /// Handles the PropertyChanged event of the MTorrSensor control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="PropertyChangedEventArgs"/> instance containing the event data.</param>
        private void MTorrSensor_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Below 2000 mTorr the psia text is fixed at "< 0.00", so an mTorr change can also
            // change the psia text even though the psia reading itself has not moved.
            RaisePropertyChanged(@"MTorrDisplay");
            RaisePropertyChanged(@"PsiaDisplay");
        }

        /// <summary>
        /// Removes the sensor handlers so this instance is no longer kept alive by the sensors;
        /// unlike ValvesViewModel, it does not call base.Dispose.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (!_Disposed)
            {
                if (disposing)
                {
                    UnsubscribeFromEvents();
                }

                _Disposed = true;
            }
        }
    }

    /// <summary>
    /// E3100 Pressure Sensor Display Helper
    /// </summary>
    public static class E3100PressureDisplay
    {
        /// <summary>
        /// Converts the MTorr value to the correct string represenation.
        /// </summary>
        /// <param name="mTorrValue">The m torr value.</param>
        /// <returns></returns>
        public static string MTorrValue(double mTorrValue)
        {
            // 2000 mTorr is the ceiling: 1999.6 shows as "2,000" (N0 rounds up), while 2000 or
            // more shows as "2000+". The separator follows the current culture.
            return mTorrValue >= 2000 ? "2000+" : mTorrValue.ToString(@"N0");
        }

        /// <summary>
        /// Converts the Psia to the correct string represenation.
        /// </summary>
        /// <param name="mTorrValue">The m torr value.</param>
        /// <param name="psiaValue">The psia value.</param>
        /// <returns></returns>
        public static string PsiaValue(double mTorrValue, double psiaValue)
        {
            // The mTorr reading controls the psia text: 1500 mTorr gives "< 0.00" whatever the
            // psia value, and 2500 mTorr with 14.7 psia gives "14.70".
            return mTorrValue < 2000 ? "< 0.00" : psiaValue.ToString(@"N2");
        }
    }
}
