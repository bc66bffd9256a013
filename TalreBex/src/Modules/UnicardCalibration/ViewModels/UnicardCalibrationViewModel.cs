/*
 * Lets the user calibrate the instrument's pressure sensors and auxiliary temperature zones, and
 * exposes a valves panel alongside them. Setpoints are loaded from the sensors and zones at
 * construction. Apply pushes them back to both and flags unsaved work, and Save persists the
 * calibration data through the instrument and clears the flag. The view is disabled while
 * IsBusyChangedEvent reports busy.
 */
using Belrador.Common.Modules.ApplicationStatus.Events;
using Belrador.MVVM.Commands;
using Belrador.MVVM.ViewModels.Base;
using Belrador.SL2.Interfaces;
using TalreBex.Infrastructure.Interfaces;
using TalreBex.Modules.Diagnostics.ViewModels;
using TalreBex.Models.Instruments;
using Prism.Events;
using System;

namespace TalreBex.Modules.UnicardCalibration.ViewModels
{
    public class UnicardCalibrationViewModel : BelradorViewModelBase, IPressureSensors, ITemperatureZones, IDisposable
    {
        private readonly Instrument _Instrument;    

        private bool _IsEnabled;   
        private bool _RequireSave;      
        private bool _Disposed;        

        /// <summary>
        /// This path leaves the instrument and the valves panel unset.
        /// </summary>
        public UnicardCalibrationViewModel()
        {   
            if (IsDesignTime) { return; }
        }
        internal UnicardCalibrationViewModel(IEventAggregator eventAggregator, Instrument instrument,  ValvesPanelViewModel valvesPanelVM) 
            : base (eventAggregator)
        {
            if (IsDesignTime) { return; }

            _Instrument       = instrument;
            ValvesPanelVM     = valvesPanelVM; 

            Initialize();
        }

        public BelradorCommand ApplyUnicardCalibrationCommand { get; private set; }
        public BelradorCommand SaveUnicardCalibrationCommand { get; private set; }
  
        public ITemperatureZone<double> Aux1 { get { return _Instrument.TemperatureZones.Aux1; } }        
        public ITemperatureZone<double> Aux2 { get { return _Instrument.TemperatureZones.Aux2; } }

        public Belrador.SL2.Models.Base.ICalibration<double> MTorrSensor { get { return _Instrument.PressureSensors.MTorrSensor; } }
        public Belrador.SL2.Models.Base.ICalibration<double> PsiaSensor { get { return _Instrument.PressureSensors.PsiaSensor; } }

        public ValvesPanelViewModel ValvesPanelVM { get; }
      
        public bool IsEnabled { get { return _IsEnabled; } private set { SetProperty(ref _IsEnabled, value); } }  
        public bool RequireSave { get { return _RequireSave; } private set { SetProperty(ref _RequireSave, value); } }

        private void Initialize()
        {
            ApplyUnicardCalibrationCommand = new BelradorCommand(ApplyUnicardCalibrationExecute, ApplyUnicardCalibrationCanExecute);
            SaveUnicardCalibrationCommand = new BelradorCommand(SaveUnicardCalibrationExecute, SaveUnicardCalibrationCanExecute);

            // The setpoints are loaded once here; nothing in this class reloads them later.
            _Instrument.PressureSensors.LoadAllCalibrationSetpoints();
            _Instrument.TemperatureZones.LoadAllCalibrationSetpoints();
         
            SubscribeToEvents();

            // The view starts enabled and is then driven by IsBusyChangedEvent.
            IsEnabled = true;

            RequireSave = false;
        }      
        private void SubscribeToEvents()
        {
            EventAggregator?.GetEvent<IsBusyChangedEvent>().Subscribe(OnIsBusyChangedCallback);
        }
        private void UnsubscribeFromEvents()
        {            
            EventAggregator?.GetEvent<IsBusyChangedEvent>().Unsubscribe(OnIsBusyChangedCallback);
        }
        private void OnIsBusyChangedCallback(IsBusyChangedEventArgs e)
        {
            // Busy true disables the view, and busy false enables it again.
            IsEnabled = !e.Value;
        }

        private bool ApplyUnicardCalibrationCanExecute(object arg)
        {
            return true;
        }
        private void ApplyUnicardCalibrationExecute(object arg)
        {
            // Pressure sensors are applied before temperature zones. RequireSave then stays true
            // until Save runs.
            _Instrument.PressureSensors.ApplyAllCalibrationSetpoints();
            _Instrument.TemperatureZones.ApplyAllCalibrationSetpoints();

            RequireSave = true;
        }       
        /// <summary>
        /// Both commands can always execute, so Save is available even when RequireSave is false.
        /// </summary>
        private bool SaveUnicardCalibrationCanExecute(object arg)
        {
            return true;
        }
        private void SaveUnicardCalibrationExecute(object arg)
        {
            _Instrument.SaveCalibrationData();
            RequireSave = false;
        }      
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
        protected virtual void Dispose(bool disposing)
        {
            // Calls after the first do nothing; unsubscribing and disposing the panel happen only
            // through Dispose(), not when disposing is false.
            if (!_Disposed)
            {
                if (disposing)
                {
                    UnsubscribeFromEvents();
                    // The panel is passed in by the caller but disposed here, so this view model
                    // owns it and the caller should not dispose it as well.
                    ValvesPanelVM?.Dispose();   
                }

                _Disposed = true;
            }
        }
    }
}
