using System;
using Belrador.Common.Modules.ApplicationStatus.Events;
using Belrador.Common.Modules.Navigation.LeftNavBar.ViewModels;
using Belrador.MVVM.Commands;
using TalreBex.Models.Instruments;
using Prism.Events;

namespace TalreBex.Modules.Diagnostics.ViewModels
{
    /// <summary>
    ///     Represents the diagnostics left nav.
    /// </summary>
    public class DiagnosticsViewModel : LeftNavViewToggleViewModelBase, IDisposable
    {
        #region Fields
        
        private readonly Instrument _Instrument;
        private bool _IsEnabled;
        private bool _Disposed;

        #endregion

        #region Constructor

        /// <summary>
        ///     Initializes an instance of the <see cref="DiagnosticsViewModel" /> class.
        /// </summary>
        public DiagnosticsViewModel()
            : base()
        {
            // Designer path: no instrument and no commands, so every command property stays null.
            if (IsDesignTime) { return; }
        }

        /// <summary>
        ///     Initializes an instance of the <see cref="DiagnosticsViewModel" /> class.
        /// </summary>
        /// <param name="eventAggregator">
        ///     The <see cref="IEventAggregator" /> to be injected.
        /// </param>
        /// <param name="instrument">
        ///     The <see cref="Instrument" /> to be injected.
        /// </param>
        internal DiagnosticsViewModel(IEventAggregator eventAggregator, Instrument instrument, ValvesPanelViewModel valvesPanelVM)
            : base(eventAggregator)
        {
            if (IsDesignTime) { return; }


            _Instrument = instrument;

            // This view model takes ownership of the valves panel and disposes it in Dispose.
            ValvesPanelVM = valvesPanelVM;

            Initialize();
        }
        
        #endregion

        #region Properties

        /// <summary>
        ///     The <see cref="ValvesPanelViewModel" /> for the Valves Panel.
        /// </summary>
        public ValvesPanelViewModel ValvesPanelVM { get; }

        /// <summary>
        ///     Command to handle the cleaning LED toggle.
        /// </summary>
        public BelradorCommand CleaningLEDToggleCommand { get; private set; }

        /// <summary>
        ///     Command to handle the leak check LED toggle.
        /// </summary>
        public BelradorCommand LeakCheckLEDToggleCommand { get; private set; }

        /// <summary>
        ///     Command to handle the first oven temperature setpoint (and start) command.
        ///     Commands parameter is a <see cref="int" /> of the oven's temperature setpoint.
        /// </summary>
        public BelradorCommand Oven1TemperatureSetpointCommand { get; private set; }

        /// <summary>
        ///     Command to handle the second oven temperature setpoint (and start) command.
        ///     Commands parameter is a <see cref="int" /> of the oven's temperature setpoint.
        /// </summary>
        public BelradorCommand Oven2TemperatureSetpointCommand { get; private set; }

        /// <summary>
        ///     Command to handle the third oven temperature setpoint (and start) command.
        ///     Commands parameter is a <see cref="int" /> of the oven's temperature setpoint.
        /// </summary>
        public BelradorCommand Oven3TemperatureSetpointCommand { get; private set; }

        /// <summary>
        ///     Command to handle the fourth oven temperature setpoint (and start) command.
        ///     Commands parameter is a <see cref="int" /> of the oven's temperature setpoint.
        /// </summary>
        public BelradorCommand Oven4TemperatureSetpointCommand { get; private set; }

        /// <summary>
        ///     Command to handle identifying the ovens by setting their setpoints to 1,
        /// 2, 3, and 4 respectively.
        /// </summary>
        public BelradorCommand IdentifyOvensCommand { get; private set; }

        /// <summary>
        /// Command to handle the oven fans toggle.
        /// </summary>
        public BelradorCommand OvenFansToggleCommand { get; private set; }

        /// <summary>
        ///     Whether or not the panel is enabled.
        /// </summary>
        public bool IsEnabled
        {
            get => _IsEnabled;
            private set => SetProperty(ref _IsEnabled, value);
        }
        
        #endregion

        #region Methods

        private void Initialize()
        {
            // The oven setpoint commands use a predicate that always returns true, so they stay
            // enabled even when the instrument is not communicating.
            Oven1TemperatureSetpointCommand = new BelradorCommand(Oven1TemperatureSetpointExecute, OvenTemperatureSetpointCanExecute);
            Oven2TemperatureSetpointCommand = new BelradorCommand(Oven2TemperatureSetpointExecute, OvenTemperatureSetpointCanExecute);
            Oven3TemperatureSetpointCommand = new BelradorCommand(Oven3TemperatureSetpointExecute, OvenTemperatureSetpointCanExecute);
            Oven4TemperatureSetpointCommand = new BelradorCommand(Oven4TemperatureSetpointExecute, OvenTemperatureSetpointCanExecute);
            IdentifyOvensCommand = new BelradorCommand(IdentifyOvensExecute, CanExecute);
            OvenFansToggleCommand = new BelradorCommand(OvenFansToggleExecute, CanExecute);
            CleaningLEDToggleCommand = new BelradorCommand(CleaningLEDToggleExecute, CanExecute);
            LeakCheckLEDToggleCommand = new BelradorCommand(LeakCheckLEDToggleExecute, CanExecute);


            // The panel starts enabled and is then driven by IsBusyChangedEvent.
            IsEnabled = true;


            SubscribeToEvents();

        }

        private void SubscribeToEvents()
        {
            // When there is no aggregator, nothing is subscribed. Unsubscription happens only
            // through Dispose(true).
            EventAggregator?.GetEvent<IsBusyChangedEvent>().Subscribe(OnIsBusyChangeCallBack);
        }

        private void UnsubscribeFromEvents()
        {
            EventAggregator?.GetEvent<IsBusyChangedEvent>().Unsubscribe(OnIsBusyChangeCallBack);
        }
        
        private void OnIsBusyChangeCallBack(IsBusyChangedEventArgs e)
        {
            // Inverted: while the application reports busy, the panel is disabled.
            IsEnabled = !e.Value;
        }

        private bool CanExecute(object obj)
        {
            return _Instrument.IsCommunicating;
        }

        private void OvenFansToggleExecute(object obj)
        {
            // True turns every fan on, false turns every fan off, and unparseable text does
            // nothing.
            if (bool.TryParse(obj.ToString(), out var response))
            {
                if (response)
                {
                    _Instrument.Fans.TurnOnAllFans();
                }
                else
                {
                    _Instrument.Fans.TurnOffAllFans();
                }
            }
        }

        private void IdentifyOvensExecute(object obj)
        {
            // Each oven receives its own number as its setpoint, so ovens 1 to 4 can be told apart
            // by the setpoint they show.
            _Instrument.Oven1.SetSetpoint(1);
            _Instrument.Oven2.SetSetpoint(2);
            _Instrument.Oven3.SetSetpoint(3);
            _Instrument.Oven4.SetSetpoint(4);
        }

        private void CleaningLEDToggleExecute(object obj)
        {
            if (bool.TryParse(obj.ToString(), out var result))
            {
                _Instrument.LEDs.IsCleaningLightOn = result;
            }
        }

        private void LeakCheckLEDToggleExecute(object obj)
        {
            if (bool.TryParse(obj.ToString(), out var result))
            {
                _Instrument.LEDs.IsLeakCheckLightOn = result;
            }
        }

        private void Oven1TemperatureSetpointExecute(object obj)
        {
            // The text must parse as an int: "150" sends 150, while "150.5" or "" sends nothing.
            // The range is not checked here.
            if (int.TryParse(obj.ToString(), out var temp))
            {
                _Instrument.Oven1.SetSetpoint(temp);
            }
        }

        private void Oven2TemperatureSetpointExecute(object obj)
        {
            if (int.TryParse(obj.ToString(), out var temp))
            {
                _Instrument.Oven2.SetSetpoint(temp);
            }
        }

        private void Oven3TemperatureSetpointExecute(object obj)
        {
            if (int.TryParse(obj.ToString(), out var temp))
            {
                _Instrument.Oven3.SetSetpoint(temp);
            }
        }

        private void Oven4TemperatureSetpointExecute(object obj)
        {
            if (int.TryParse(obj.ToString(), out var temp))
            {
                _Instrument.Oven4.SetSetpoint(temp);
            }
        }

        private bool OvenTemperatureSetpointCanExecute(object obj)
        {
            return true;
        }

        #region IDisposable Methods

        /// <summary>
        ///     Clean up any unmanaged resources.
        /// </summary>
        ~DiagnosticsViewModel()
        {
            // The finalizer passes false, so only the flag is set. Unsubscribing and disposing the
            // valves panel happen only through Dispose(true).
            Dispose(false);
        }

        /// <summary>
        ///     Releases the managed and/or unmanaged resources on the events aggregator and/or instrument.
        /// </summary>
        /// <param name="disposing">
        ///     A <see cref="Boolean" /> value indicating whether or not the managed resources should be disposed.
        ///     <see langword="true" /> if the managed resources should be disposed, otherwise <see langword="false" />.
        /// </param>
        protected override void Dispose(bool disposing)
        {
            // Repeated calls do nothing once the flag is set.
            if (_Disposed) { return; }


            if (disposing)
            {
                UnsubscribeFromEvents();

                ValvesPanelVM?.Dispose();
            }


            _Disposed = true;
        }
        #endregion

        #endregion
    }
}
