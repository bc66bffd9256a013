using System;
using Belrador.Common.Infrastructure.UILogger.Events;
using Belrador.MVVM.Commands;
using Belrador.MVVM.ViewModels.Base;
using Belrador.SL2.Models.Base;
using TalreBex.Constants;
using TalreBex.Infrastructure.Events;
using TalreBex.Infrastructure.ViewModels;
using TalreBex.Models.Instruments;
using Prism.Events;

namespace TalreBex.Modules.Diagnostics.ViewModels
{
    /// <summary>
    ///     Represents the valves on the diagnostics panel.
    /// </summary>
    public class ValvesPanelViewModel : BelradorViewModelBase, IDisposable
    {
        #region Fields

        /// <summary>
        /// Panel-side copies of valve states, shown to the view and updated from the commands and
        /// from ValvesVM change notifications.
        /// </summary>
        private bool _IsDiluentValveOpen;
        private bool _IsRoughPumpValveOpen;
        private bool _IsHighVaccumPumpValveOpen;
        private bool _IsAllValvesOff;
        private double _LowDac;
        private double _OperatingDAC;

        private readonly Instrument _Instrument;
        private readonly IEventAggregator _EventAggregator;

        private bool _Disposed;

        #endregion

        #region Constructor

        /// <summary>
        ///     Initializes an instance of the <see cref="ValvesPanelViewModel" /> class.
        /// </summary>
        public ValvesPanelViewModel()
        {
            // Designer path: only a placeholder ValvesVM is built, so the commands stay null and
            // nothing is subscribed.
            InitializeForDesignTime();

            if (IsDesignTime) { return; }
        }

        /// <summary>
        ///     Initializes an instance of the <see cref="ValvesPanelViewModel" /> class.
        /// </summary>
        internal ValvesPanelViewModel(IEventAggregator eventAggregator, Instrument instrument)
        {
            // Under the designer the instrument and aggregator are not stored, so Initialize and
            // its subscriptions never run.
            if (IsDesignTime) { return; }


            _Instrument = instrument;
            _EventAggregator = eventAggregator;


            // Must follow the two assignments, because Initialize builds ValvesVM from the
            // aggregator and subscribes to objects on the instrument.
            Initialize();
        }

        #endregion

        #region Properties

        /// <summary>
        ///     The <see cref="Boolean" /> value representing a the rough pump valve in the valves panel.
        /// </summary>
        public bool IsRoughPumpValveOpen
        {
            get => _IsRoughPumpValveOpen;
            set => SetProperty(ref _IsRoughPumpValveOpen, value);
        }

        /// <summary>
        ///     The <see cref="Boolean" /> value representing a the high vacuum pump valve in the valves panel.
        /// </summary>
        public bool IsHighVaccumPumpValveOpen
        {
            get => _IsHighVaccumPumpValveOpen;
            set => SetProperty(ref _IsHighVaccumPumpValveOpen, value);
        }

        /// <summary>
        ///     The <see cref="Boolean" /> value representing a the diluent valve in the valves panel.
        /// </summary>
        public bool IsDiluentValveOpen
        {
            get => _IsDiluentValveOpen;
            set => SetProperty(ref _IsDiluentValveOpen, value);
        }

        /// <summary>
        ///     The <see cref="Boolean" /> value representing all the valves are off in the valves panel.
        /// </summary>
        public bool IsAllValvesOff
        {
            get => _IsAllValvesOff;
            set => SetProperty(ref _IsAllValvesOff, value);
        }

        /// <summary>
        ///     The <see cref="double" /> value representing the operating DAC of the hi vac controller in the valves panel.
        /// </summary>
        public double OperatingDAC
        {
            get => _OperatingDAC;
            private set => SetProperty(ref _OperatingDAC, value);
        }

        /// <summary>
        ///     The <see cref="double" /> value representing the low DAC of the hi vac controller in the valves panel.
        /// </summary>
        public double LowDAC
        {
            get => _LowDac;
            private set => SetProperty(ref _LowDac, value);
        }

        /// <summary>
        ///     Command to handle the roughing pump valve toggle for the valves panel.
        /// </summary>
        public BelradorCommand RoughPumpValveToggleCommand { get; private set; }

        /// <summary>
        ///     Command to handle the high vacuum pump valve toggle for the valves panel.
        /// </summary>
        public BelradorCommand HighVacuumPumpValveToggleCommand { get; private set; }

        /// <summary>
        ///     Command to handle the diluent valve toggle  for the valves panel.
        /// </summary>
        public BelradorCommand DiluentValveToggleCommand { get; private set; }

        /// <summary>
        ///     Command to handle all the valves off toggle.
        /// </summary>
        public BelradorCommand AllValvesOffToggleCommand { get; private set; }

        /// <summary>
        /// View model for the valve.
        /// </summary>
        public ValvesViewModel ValvesVM { get; private set; }

        #endregion

        #region Methods
        
        private void Initialize()
        {
            RoughPumpValveToggleCommand = new BelradorCommand(RoughPumpValveToggleExecute, CanExecute);
            // The high vacuum toggle alone uses a predicate that also checks the PSIA reading.
            HighVacuumPumpValveToggleCommand = new BelradorCommand(HighVacuumPumpValveToggleExecute, HighVacuumPumpValveCanExecute);
            DiluentValveToggleCommand = new BelradorCommand(DiluentValveToggleExecute, CanExecute);
            AllValvesOffToggleCommand = new BelradorCommand(AllValvesOffToggleExecute, CanExecute);


            // ValvesVM must exist before SubscribeToEvents runs, or its PropertyChanged would not
            // be hooked.
            ValvesVM = new ValvesViewModel(_EventAggregator);


            SubscribeToEvents();
        }

        private void InitializeForDesignTime()
        {
            ValvesVM = new ValvesViewModel();
        }

        private void SubscribeToEvents()
        {
            // Each source is hooked only when present, and UnsubscribeFromEvents tests the same
            // conditions, so the two stay paired.
            if (_Instrument.HiVacController != null)
            {
                _Instrument.HiVacController.PropertyChanged += HiVacController_PropertyChanged;
            }


            if (_Instrument.PressureSensors.PsiaSensor != null)
            {
                _Instrument.PressureSensors.PsiaSensor.PropertyChanged += PsiaSensor_PropertyChanged;
            }


            if (ValvesVM != null)
            {
                ValvesVM.PropertyChanged += ValvesViewModel_PropertyChanged;
            }
        }

        private void UnsubscribeFromEvents()
        {
            if (_Instrument.HiVacController != null)
            {
                _Instrument.HiVacController.PropertyChanged -= HiVacController_PropertyChanged;
            }


            if (_Instrument.PressureSensors.PsiaSensor != null)
            {
                _Instrument.PressureSensors.PsiaSensor.PropertyChanged -= PsiaSensor_PropertyChanged;
            }


            if (ValvesVM != null)
            {
                ValvesVM.PropertyChanged -= ValvesViewModel_PropertyChanged;
            }
        }

        /// <summary>
        /// Every command except the high vacuum toggle is enabled only while the instrument is
        /// communicating.
        /// </summary>
        private bool CanExecute(object obj)
        {
            return _Instrument.IsCommunicating;
        }

        private bool HighVacuumPumpValveCanExecute(object obj)
        {
            // A PSIA reading above 3.0 disables the toggle whatever its parameter, so it can be
            // neither opened nor closed from here. For example, 3.0 allows it and 3.01 blocks it.
            if (_Instrument.PressureSensors.PsiaSensor.Value > InstrumentConstants.HIGH_VACUUM_PUMP_PSIA_SAFETY_CUTOFF)
            {
                return false;
            }


            return CanExecute(obj);
        }

        private void RoughPumpValveToggleExecute(object obj)
        {
            // The parameter is parsed from its string form, so true or "True" both work. Any other
            // text is ignored, and the parameter must not be null.
            if (bool.TryParse(obj.ToString(), out var result))
            {
                // The instrument valve is written first, and the panel flag then takes the same
                // parsed value.
                IsRoughPumpValveOpen = _Instrument.Valves.RoughPump = result;
            }
        }

        private void HighVacuumPumpValveToggleExecute(object obj)
        {
            if (bool.TryParse(obj.ToString(), out var result))
            {
                IsHighVaccumPumpValveOpen = _Instrument.Valves.HighVacuumPump = result;
            }
        }

        private void DiluentValveToggleExecute(object obj)
        {
            if (bool.TryParse(obj.ToString(), out var result))
            {
                IsDiluentValveOpen = _Instrument.Valves.Diluent = result;
            }
        }

        private void AllValvesOffToggleExecute(object obj)
        {
            _Instrument.Valves.TurnOffAllValves();
            // This sets the flag on ValvesVM, not this panel's own IsAllValvesOff.
            ValvesVM.IsAllValvesOff = true;
        }

        private void PsiaSensor_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // Any change on the sensor re-evaluates the high vacuum command, because its
            // enablement depends on the reading.
            HighVacuumPumpValveToggleCommand.RaiseCanExecuteChanged();
        }

        private void HiVacController_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if (e.PropertyName.Equals(nameof(_Instrument.HiVacController.OperatingRPM)))
            {
                // The controller's RPM values are shown as DAC values without any conversion.
                OperatingDAC = _Instrument.HiVacController.OperatingRPM;
            }


            if (e.PropertyName.Equals(nameof(_Instrument.HiVacController.LowRPM)))
            {
                LowDAC = _Instrument.HiVacController.LowRPM;
            }
        }

        private void ValvesViewModel_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // Names raised by ValvesVM are matched against the instrument's valve property names.
            // The state shown is re-read from the instrument, not from the sender.
            if (e.PropertyName.Equals(nameof(_Instrument.Valves.RoughPump)))
            {
                IsRoughPumpValveOpen = _Instrument.Valves.RoughPump;
            }


            if (e.PropertyName.Equals(nameof(_Instrument.Valves.HighVacuumPump)))
            {
                IsHighVaccumPumpValveOpen = _Instrument.Valves.HighVacuumPump;
            }


            if (e.PropertyName.Equals(nameof(_Instrument.Valves.Diluent)))
            {
                IsDiluentValveOpen = _Instrument.Valves.Diluent;
            }
        }

        #region IDisposable Methods

        /// <summary>
        /// Releases the managed and/or unmanaged resources on the events aggregator and/or instrument.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Releases the managed and/or unmanaged resources on the events aggregator and/or instrument.
        /// </summary>
        /// <param name="disposing">
        /// A <see cref="Boolean"/> value indicating whether or not the managed resources should be disposed. <see langword="true"/> if the managed resources should be disposed, otherwise <see langword="false"/>.
        /// </param>
        protected virtual void Dispose(bool disposing)
        {
            // The flag makes repeated Dispose calls do nothing.
            if (!_Disposed)
            {
                if (disposing)
                {
                    // The child view model is disposed before its PropertyChanged handler is
                    // removed in UnsubscribeFromEvents.
                    ValvesVM?.Dispose();
                    UnsubscribeFromEvents();
                }


                _Disposed = true;
            }
        }
        #endregion

        #endregion
    }
}
