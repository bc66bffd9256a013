/*
 * Turns HiVac pump signals, read through the E3100 analog inputs, into boolean states, and drives
 * the two GC start outputs. On construction it creates its own AnalogIns and GCStart wrappers
 * around the shared Instrument3100 and resets every analog input's gain and zero. States change
 * only when the owner calls UpdateHiVacStates. Each of the four flag setters publishes a
 * HiVacStatusChangedEvent carrying the new value and the property name.
 */
using TalreBex.Infrastructure.Enums;
using TalreBex.Infrastructure.Events;
using TalreBex.Infrastructure.Interfaces;
using TalreBex.Infrastructure.Models;
using TalreBex.Models.Instruments.E3100;
using Belrador.MVVM.Models.Base;
using Belrador.Modbus.Controllers.HMI;
using Belrador.Modbus.Events;
using Belrador.SL2.Controllers;
using Belrador.SL2.Models.Base;
using Prism.Events;

namespace TalreBex.Models.Instruments.HiVac
{
    internal sealed class HiVacController : EventAggregatorBindableBase
    {
        #region Variables

        private readonly Instrument3100 _Instrument3100;
        private const int DEFAULT_GAIN = 1000;
        private const int DEFAULT_ZERO = 0;
        /// <summary>
        /// Signals are active below this level: a reading of 250 counts as true, and 1000 or more
        /// counts as false.
        /// </summary>
        private const double TRUE_THRESHOLD = 1000;
        private AnalogIns _AnalogIns;
        private GCStart _GCStart;

        #endregion Variables

        #region Constructors

        internal HiVacController(IEventAggregator eventAggregator,
            Instrument3100 instrument) : base(eventAggregator)
        {
            _Instrument3100 = instrument;

            Initialize();
        }

        #endregion Constructors

        #region Properties

        public bool IsOverheating
        {
            get => _IsOverheating;
            private set
            {
                // SetProperty's result is discarded, so the event is published on every assignment
                // even when the value did not change. Since UpdateHiVacStates assigns all four
                // flags, subscribers get four events per update.
                _ = SetProperty(ref _IsOverheating, value);
                EventAggregator?.GetEvent<HiVacStatusChangedEvent>()
                    .Publish(new HiVacStatusChangedEventArgs(value, nameof(IsOverheating)));
            }
        }
        private bool _IsOverheating;

        public bool IsPowerOn
        {
            get => _IsPowerOn;
            private set
            {
                _ = SetProperty(ref _IsPowerOn, value);
                EventAggregator?.GetEvent<HiVacStatusChangedEvent>()
                    .Publish(new HiVacStatusChangedEventArgs(value, nameof(IsPowerOn)));
            }
        }
        private bool _IsPowerOn;

        public bool IsReady
        {
            get => _IsReady;
            private set
            {
                _ = SetProperty(ref _IsReady, value);
                EventAggregator?.GetEvent<HiVacStatusChangedEvent>()
                    .Publish(new HiVacStatusChangedEventArgs(value, nameof(IsReady)));
            }
        }
        private bool _IsReady;

        public bool IsWaiting
        {
            get => _IsWaiting;
            private set
            {
                _ = SetProperty(ref _IsWaiting, value);
                EventAggregator?.GetEvent<HiVacStatusChangedEvent>()
                    .Publish(new HiVacStatusChangedEventArgs(value, nameof(IsWaiting)));
            }
        }
        private bool _IsWaiting;

        public double LowRPM
        {
            get => _LowRPM;
            private set => SetProperty(ref _LowRPM, value);
        }
        private double _LowRPM;

        public double OperatingRPM
        {
            get => _OperatingRPM;
            private set => SetProperty(ref _OperatingRPM, value);
        }
        private double _OperatingRPM;

        #endregion Properties

        #region Methods

        private void Initialize()
        {
            #region Instrument Models

            _GCStart = new GCStart(_Instrument3100);
            _AnalogIns = new AnalogIns(_Instrument3100);

            #endregion Instrument Models

            SetDefaultCalibrationValues();
        }

        /// <summary>
        /// Every analog input returned by GetAnalogIns, not only the four HiVac ones, is given gain
        /// 1000 and zero 0.
        /// </summary>
        private void SetDefaultCalibrationValues()
        {
            foreach (var analogIn in _Instrument3100.GetAnalogIns())
            {
                analogIn.Gain.SetValue(DEFAULT_GAIN);
                analogIn.Zero.SetValue(DEFAULT_ZERO);
            }
        }

        /// <summary>
        /// The three remote signals differ only in the (A, B) pair written: neutral is (false,
        /// true), start is (false, false) and stop is (true, true); (true, false) is never written.
        /// </summary>
        public void RemoteNeutralSignal()
        {
            _GCStart.GCStartA = false;
            _GCStart.GCStartB = true;
        }

        public void RemoteStartSignal()
        {
            _GCStart.GCStartA = false;
            _GCStart.GCStartB = false;
        }

        public void RemoteStopSignal()
        {
            _GCStart.GCStartA = true;
            _GCStart.GCStartB = true;
        }

        public void UpdateHiVacStates()
        {
            // The RPM values and the two fault flags are assigned first, because IsReady and
            // IsWaiting read those just-assigned properties. For example, power 200, fault 3000
            // and operating RPM 500 give IsPowerOn true, IsOverheating false and IsReady true.
            LowRPM = _AnalogIns.HiVacLowRPM.Value;
            OperatingRPM = _AnalogIns.HiVacOperatingRPM.Value;
            IsPowerOn = _AnalogIns.HiVacPower.Value < TRUE_THRESHOLD;
            IsOverheating = _AnalogIns.HiVacTemperatureFault.Value < TRUE_THRESHOLD;
            IsReady = !IsOverheating && IsPowerOn && OperatingRPM < TRUE_THRESHOLD;
            IsWaiting = !IsOverheating && IsPowerOn && LowRPM < TRUE_THRESHOLD;
        }

        #endregion Methods
    }
}
