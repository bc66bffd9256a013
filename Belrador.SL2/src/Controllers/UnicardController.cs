/*
 * Runs one Unicard board: it owns the board model, the serial port that carries its data and a
 * periodic poll that moves data between them. Each constructor builds the board model, its
 * processor and the port, caches the board's components by name, creates the status components and
 * registers the port and the safety trips. Start opens the port and primes it with one process and
 * write. A 400 ms timer then reads, processes and writes, updating the data-received,
 * data-processed and communicating flags and retrying the link while reads keep failing. ShutDown
 * drives outputs off, and Dispose stops the timer and releases the port and board.
 */
using Belrador.Common.Communication;
using Belrador.Common.Enums;
using Belrador.Common.Extensions;
using Belrador.Common.Utils;
using Belrador.Logging;
using Belrador.MVVM.Models;
using Belrador.SL2.Interfaces;
using Belrador.SL2.Lib;
using Belrador.SL2.Models;
using Belrador.SL2.Models.Base;
using Belrador.SL2.Protocols;
using Belrador.SLX.Events.Handlers;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading;
#pragma warning disable S1133
namespace Belrador.SL2.Controllers
{
    /// <summary>
    /// Derived classes adjust board behaviour through the protected setters and begin polling with
    /// Start.
    /// </summary>
    public abstract class UnicardController : IUnicardController, IUnicardComponents, IUnicardDataEvents, IUnicardCommunicationEvents, IDisposable
    {
        /// <summary>
        /// Name-keyed copies of the board's component lists, filled once during construction. The
        /// Get...s methods expose their value collections.
        /// </summary>
        private Dictionary<string, ICalibration<double>> _AnalogIns;
        private Dictionary<string, IComponentSetValue<byte>> _AnalogOuts;
        /// <summary>
        /// Passed to the timer as its callback state.
        /// </summary>
        private AutoResetEvent _AutoEvent;
        private UnicardCommunication _Communication;
        private DataProcessed _DataProcessed;
        private DataReceived _DataReceived;
        private Dictionary<string, ICalibration<double>> _PressureSensors;
        private readonly ProcessUnicard _ProcessUnicard;
        private readonly RS232 _RS232;
        private Dictionary<string, IComponentSetValue<bool>> _Solenoids;
        private Dictionary<string, Interfaces.ITemperatureZone<double>> _TemperatureZones;
        private Dictionary<string, IComponentSetValue<bool>> _TwoPosValves;
        private Timer _Tmr;
        private readonly Unicard _Unicard;
        /// <summary>
        /// Holds 1 while a poll cycle runs and 0 otherwise. MainRunTime swaps it atomically to skip
        /// overlapping ticks.
        /// </summary>
        private int _Working;
        private readonly SafetyTrips _SafetyTrips;
        private IGCConfiguration _GCConfiguration;
        /// <summary>
        /// Lowest value SetCommFailCountThreshold accepts.
        /// </summary>
        private const int COMS_FAILED_THRESHOLD = 2;
        /// <summary>
        /// Counts consecutive failed reads. Any successful read clears it, and it stops at
        /// int.MaxValue.
        /// </summary>
        private int _ComsFailedCount;
        private bool _Disposed;
        private readonly Comports _Comports = new Comports();

        /// <summary>
        /// The board model must exist before Initialize, which reads its components. Both the model
        /// and the port must exist before the comport item is built, since BoardNumber and Comport
        /// read from them.
        /// </summary>
        public UnicardController(IUnicardControllerParameters parameters)

        {
            LogDirectory = parameters.LogDirectory;
            IsTestMode = parameters.IsTestMode;

            _Unicard = new Unicard(parameters);
            _ProcessUnicard = new ProcessUnicard(_Unicard);
            _RS232 = new RS232(parameters.BoardNumber, parameters.Comport, parameters.LogDirectory, parameters.IsTestMode);
            Initialize(parameters.EventAggregator);

            _Comports.AddComportItem(new ComportItem($"Unicard{BoardNumber}", BoardNumber, Comport));

            _SafetyTrips = new SafetyTrips(GetType().Name);
            _SafetyTrips.AddListeners(_Unicard.GetTemperatureZones());

            // Without a GC configuration, the ready-contact type stays at the board model's own
            // setting until a derived class sets it.
            if (parameters.GCConfiguration != null)
            {
                SetGCConfiguration(parameters.GCConfiguration);
            }
        }

        /// <summary>
        /// Uses the map's calibration path as the log directory, never runs in test mode and takes
        /// no GC configuration.
        /// </summary>
        public UnicardController(Prism.Events.IEventAggregator eventAggregator, MapBase map, byte boardNumber, byte comport)
        {
            LogDirectory = map.CalibrationPath;
            IsTestMode = false;

            _Unicard = new Unicard(eventAggregator, map, boardNumber);
            _ProcessUnicard = new ProcessUnicard(_Unicard);
            _RS232 = new RS232(boardNumber, comport);
            Initialize(eventAggregator);

            _Comports.AddComportItem(new ComportItem($"Unicard{BoardNumber}", BoardNumber, Comport));

            _SafetyTrips = new SafetyTrips(GetType().Name);
            _SafetyTrips.AddListeners(_Unicard.GetTemperatureZones());
        }

        /// <summary>
        /// In test mode, Start skips the serial port and IsCommunicating always reads true.
        /// </summary>
        protected bool IsTestMode { get; }

        internal bool IsTestModeInternal => IsTestMode;

        internal void OpenRS232Comport()
        {
            _RS232.Open();
        }

        /// <summary>
        /// Each status component is created before its broadcasts are enabled, since enabling calls
        /// into it.
        /// </summary>
        private void Initialize(Prism.Events.IEventAggregator eventAggregator)
        {
            InitializeTemperatureZones();
            InitializeSolenoids();
            InitializeTwoPosValves();
            InitializeAnalogIns();
            InitializeAnalogOuts();
            InitializePressureSensors();
            InitializeCommunicationComponent(eventAggregator);
            EnableCommunicationEventBroadcasts();
            InitializeDataComponents(eventAggregator);
            EnableDataEventBroadcasts();
        }

        protected void SetIsVitualComponentsEnabled(bool value)
        {
            _Unicard.SetIsVitualComponentsEnabled(value);
        }

        protected void SetIsMPOSBitsEnabled(bool value)
        {
            _Unicard.SetIsMPOSBitsEnabled(value);
        }

        protected void AddLinkComponent(string componentName, string virtualComponentName)
        {
            _Unicard.AddLinkComponent(componentName, virtualComponentName);
        }

        public virtual void Refresh()
        {
            RefreshIsCommunicating();
            RefreshIsDataReceived();
            RefreshIsDataProcessed();
        }

        public byte BoardNumber => _Unicard.BoardNumber;

        public byte Comport => _RS232.Comport;

        public bool IsCommunicating
        {
            get
            {
                if (IsTestMode)
                {
                    return true;
                }
                return _Communication.Value;
            }
            private set
            {
                var val = value;
                if (IsTestMode)
                {
                    val = true;
                }
                // Raising and logging happen only when SetValue returns true, so assigning the
                // same value again writes no log line.
                if (_Communication.SetValue(val))
                {
                    RaiseCommunicationChanged();
                    LogCommStateChange(val);
                }
            }
        }

        public bool IsDataProcessed
        {
            get
            {
                return _DataProcessed.Value;
            }
            private set
            {
                // Raised on every assignment, false included. When SetValue returns false, the
                // component is refreshed instead.
                RaiseDataProcessed();
                if (!_DataProcessed.SetValue(value))
                {
                    _DataProcessed.Refresh();
                }
            }
        }

        public bool IsDataReceived
        {
            get
            {
                return _DataReceived.Value;
            }
            private set
            {
                // Raised only after a successful read, unlike DataProcessed, which fires for every
                // assignment.
                if (value)
                {
                    RaiseDataReceived();
                }

                if (!_DataReceived.SetValue(value))
                {
                    _DataReceived.Refresh();
                }
            }
        }

        internal Models.Base.MapBase MapBase => _Unicard.MapBase;

        protected void SetInverseGCReady(bool value)
        {
            _Unicard.InverseGCReady = value;
        }

        protected void SetIsSolenoidsInversed(bool value)
        {
            _Unicard.IsSolenoidsInversed = value;
        }

        protected void SetIsTwoPosValvesInversed(bool value)
        {
            _Unicard.IsTwoPosValvesInversed = value;
        }

        public IComports Comports => _Comports;

        public ISafetyTrips SafetyTrips => _SafetyTrips;

        /// <summary>
        /// Through CallerMemberName, a derived-class property that calls this without an argument
        /// gets the component whose name matches that property.
        /// </summary>
        public ICalibration<double> GetAnalogIn([CallerMemberName]string name = null)
        {
            return _Unicard.GetAnalogIn(name);
        }

        /// <summary>
        /// A live view of the cached dictionary, not a copy.
        /// </summary>
        public Dictionary<string, ICalibration<double>>.ValueCollection GetAnalogIns()
        {
            return _AnalogIns.Values;
        }

        public IComponentSetValue<byte> GetAnalogOut([CallerMemberName]string name = null)
        {
            return _Unicard.GetAnalogOut(name);
        }

        /// <summary>
        /// The flag only gives this overload a distinct signature with a bool-valued result; the
        /// lookup is the same name-based call.
        /// </summary>
        public IComponentSetValue<bool> GetAnalogOut(bool isValve, [CallerMemberName]string name = null)
        {
            return _Unicard.GetAnalogOut(name);
        }

        public Dictionary<string, IComponentSetValue<byte>>.ValueCollection GetAnalogOuts()
        {
            return _AnalogOuts.Values;
        }

        public IComponentValue<bool> GetGCIn([CallerMemberName]string name = null)
        {
            return _Unicard.GetGCIn(name);
        }

        public IComponentSetValue<bool> GetGCOut([CallerMemberName]string name = null)
        {
            return _Unicard.GetGCOut(name);
        }

        public IComponentSetValue<bool> GetMPOSBit([CallerMemberName]string name = null)
        {
            return _Unicard.GetMPOSBit(name);
        }

        public IComponentSetValue<bool> GetLED([CallerMemberName]string name = null)
        {
            return _Unicard.GetLED(name);
        }

        public IComponentSetValue<int> GetMultiPositionValve([CallerMemberName]string name = null)
        {
            return _Unicard.GetMultiPositionValve(name);
        }

        public ICalibration<double> GetPressureSensor([CallerMemberName]string name = null)
        {
            return _Unicard.GetPressureSensor(name);
        }

        public Dictionary<string, ICalibration<double>>.ValueCollection GetPressureSensors()
        {
            return _PressureSensors.Values;
        }

        public IComponentSetValue<bool> GetSolenoid([CallerMemberName]string name = null)
        {
            return _Unicard.GetSolenoid(name);
        }

        public Dictionary<string, IComponentSetValue<bool>>.ValueCollection GetSolenoids()
        {
            return _Solenoids.Values;
        }

        public Interfaces.ITemperatureZone<double> GetTemperatureZone([CallerMemberName]string name = null)
        {
            return _Unicard.GetTemperatureZone(name);
        }

        public Interfaces.ITemperatureZone<bool> GetTemperatureZone(bool isValve, [CallerMemberName]string name = null)
        {
            return _Unicard.GetTemperatureZone(name);
        }

        public Dictionary<string, Interfaces.ITemperatureZone<double>>.ValueCollection GetTemperatureZones()
        {
            return _TemperatureZones.Values;
        }

        public IComponentSetValue<bool> GetTwoPosValve([CallerMemberName]string name = null)
        {
            return _Unicard.GetTwoPosValve(name);
        }

        public Dictionary<string, IComponentSetValue<bool>>.ValueCollection GetTwoPosValves()
        {
            return _TwoPosValves.Values;
        }

        public ICalibration<double> GetVoltageSensor([CallerMemberName]string name = null)
        {
            return _Unicard.GetVoltageSensor(name);
        }

        public void RefreshComponent(string name)
        {
            _Unicard.RefreshComponent(name);
        }

        public void RefreshIsCommunicating()
        {
            _Communication.Refresh();
        }

        public void RefreshIsDataProcessed()
        {
            _DataProcessed.Refresh();
        }

        public void RefreshIsDataReceived()
        {
            _DataReceived.Refresh();
        }

        public void SaveCalibrationData()
        {
            _Unicard.SaveCalibrationData();
            RaiseUnicardCalibrationSaved();
        }

        public void SendLinkActive()
        {
            _Unicard.LinkActive = true;
        }

        /// <summary>
        /// True maps to an open ready contact and false to a closed one.
        /// </summary>
        [Obsolete("Deprecated - Use SetGCReadyContactType instead")]
        protected void SetIsGC6890or7890(bool value)
        {
            if (value)
            {
                SetGCReadyContactType(ContactType.Open);
                return;
            }
            SetGCReadyContactType(ContactType.Closed);
        }

        protected void SetGCReadyContactType(ContactType value)
        {
            _Unicard.GCReadyContactType = value;
        }

        /// <summary>
        /// The old configuration's handler is detached first, so its later changes stop driving the
        /// contact type. A non-null configuration is applied at once, and null just detaches.
        /// </summary>
        protected void SetGCConfiguration(IGCConfiguration gcConfiguration)
        {
            if (_GCConfiguration != null)
            {
                _GCConfiguration.PropertyChanged -= _GCConfiguration_PropertyChanged;
            }

            _GCConfiguration = gcConfiguration;

            if (_GCConfiguration != null)
            {
                _GCConfiguration.PropertyChanged += _GCConfiguration_PropertyChanged;
                SetGCReadyContactType(_GCConfiguration.GCType.GetContactType());
            }
        }

        private void _GCConfiguration_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if (_GCConfiguration == null)
            {
                return;
            }

            // Only a GCType change updates the contact type; other property changes are ignored.
            if (e.PropertyName == "GCType")
            {
                SetGCReadyContactType(_GCConfiguration.GCType.GetContactType());
            }
        }

        /// <summary>
        /// Clamps to the range 2 to 100: 1 becomes 2, 250 becomes 100 and 5 stays 5.
        /// </summary>
        protected void SetCommFailCountThreshold(int value)
        {
            var val = value;
            if (val < COMS_FAILED_THRESHOLD)
            {
                val = COMS_FAILED_THRESHOLD;
            }

            if (val > 100)
            {
                val = 100;
            }
            _Unicard.CommFailCountThreshold = val;
        }

        protected void SetIgnoreGCOut1Shutdown(bool value)
        {
            _Unicard.IgnoreGCOut1Shutdown = value;
        }

        protected void SetIgnoreGCOut2Shutdown(bool value)
        {
            _Unicard.IgnoreGCOut2Shutdown = value;
        }

        /// <summary>
        /// Each GC output keeps its state when its ignore flag is set; every other output here is
        /// driven off.
        /// </summary>
        public void ShutDown()
        {
            TurnOffSolenoids();
            TurnOffTemperatureZones();
            TurnOffAnalogOuts();
            _Unicard.LED1 = false;
            _Unicard.LED2 = false;
            _Unicard.TwoPosA = false;
            _Unicard.TwoPosB = false;
            if (!_Unicard.IgnoreGCOut1Shutdown)
            {
                _Unicard.GCOut1 = false;
            }

            if (!_Unicard.IgnoreGCOut2Shutdown)
            {
                _Unicard.GCOut2 = false;
            }
        }

        internal void TurnOffAnalogOuts()
        {
            foreach (var analogOut in GetAnalogOuts())
            {
                analogOut.SetValue(0);
            }
        }

        internal void TurnOffSolenoids()
        {
            foreach (var solenoid in GetSolenoids())
            {
                solenoid.SetValue(false);
            }
        }

        /// <summary>
        /// Zeroing both the heater maximum and the setpoint turns each zone off.
        /// </summary>
        internal void TurnOffTemperatureZones()
        {
            foreach (var temperatureZone in GetTemperatureZones())
            {
                temperatureZone.Controller.SetHeaterMax(0);
                temperatureZone.Controller.SetSetpoint(0);
            }
        }

        public override string ToString()
        {
            return _Unicard.ToString();
        }

        /// <summary>
        /// Processes whatever input the port holds before the first write, passing false as the
        /// read-success flag, as Read does after a failed read.
        /// </summary>
        internal void InitialProcess()
        {
            _ProcessUnicard.Process(_RS232.GetInput(), false);
        }

        /// <summary>
        /// Trips after more than 10 consecutive failures, separate from the board threshold of 2 to
        /// 100. With a threshold of 2, IsCommunicating turns false on the third failure, but
        /// retries begin only at the eleventh.
        /// </summary>
        private bool _CommsDropped => _ComsFailedCount > 10;

        private string _CommunicationErrorMessage;

        public string CommunicationErrorMessage
        {
            get
            {
                return _CommunicationErrorMessage;
            }
            // The message is always copied to the communication component, but
            // CommunicationChanged is raised only when the text differs.
            private set
            {
                var changed = value != _CommunicationErrorMessage;
                _CommunicationErrorMessage = value;
                _Communication.CommunicationErrorMessage = value;

                if (changed)
                {
                    RaiseCommunicationChanged();
                }
            }
        }

        /// <summary>
        /// The failure count is updated before IsCommunicating is recomputed, so this read's result
        /// decides the flag. A single success resets the count and restores communicating at once.
        /// </summary>
        internal void Read()
        {
            var result = _RS232.Read();
            CommunicationErrorMessage = _RS232.CommunicationErrorMessage;
            IsDataReceived = result;
            _ProcessUnicard.Process(_RS232.GetInput(), result);
            IsDataProcessed = result;
            UpdateComsFailedCount(result);
            IsCommunicating = GetIsCommunicating();
            if (_CommsDropped && CanRetryConnection())
            {
                _RS232.RetryConnection();
            }
        }

        private readonly BelradorStopwatch _RetryDelayTimer = new BelradorStopwatch();

        /// <summary>
        /// The first call starts the stopwatch and returns false. Once more than 5 seconds have
        /// passed, a call stops the stopwatch and returns true, so the next call starts a fresh
        /// wait and retries stay at least 5 seconds apart.
        /// </summary>
        private bool CanRetryConnection()
        {
            if (!_RetryDelayTimer.IsRunning)
            {
                _RetryDelayTimer.Restart();
            }

            if (_RetryDelayTimer.Elapsed.TotalSeconds > 5)
            {
                _RetryDelayTimer.Stop();
                return true;
            }
            return false;
        }

        internal void Write()
        {
            _RS232.Write(_ProcessUnicard.GetOutput());
        }

        /// <summary>
        /// Read runs before Write so the output reflects the latest processed input. Derived
        /// classes may override this to add work to each cycle.
        /// </summary>
        protected virtual void Communicate()
        {
            Read();
            Write();
        }

        /// <summary>
        /// The same name lookups as the getters, exposed to derived classes through configuration
        /// interfaces.
        /// </summary>
        protected IAnalogInConfig ConfigureAnalogIn([CallerMemberName]string name = null)
        {
            return _Unicard.GetAnalogIn(name);
        }

        protected IPressureSensorConfig ConfigurePressureSensor([CallerMemberName]string name = null)
        {
            return _Unicard.GetPressureSensor(name);
        }

        protected ITemperatureZoneConfig ConfigureTemperatureZone([CallerMemberName]string name = null)
        {
            return _Unicard.GetTemperatureZone(name);
        }

        protected IVoltageSensorConfig ConfigureVoltageSensor([CallerMemberName]string name = null)
        {
            return _Unicard.GetVoltageSensor(name);
        }

        /// <summary>
        /// A comport number of 0 sets the error message and returns before the timer starts. In
        /// test mode the port steps are skipped, but the timer still starts.
        /// </summary>
        protected void Start()
        {
            if (!IsTestMode)
            {
                if (_RS232.Comport == 0)
                {
                    CommunicationErrorMessage = "No Device Detected";
                    return;
                }

                OpenRS232Comport();
                InitialProcess();
                Write();
            }

            // A timer and wait handle from an earlier Start are released before being replaced.
            _Tmr?.Dispose();
            _AutoEvent?.Dispose();
            _AutoEvent = new AutoResetEvent(false);
            // The first tick comes at once, then one every 400 ms on a thread-pool thread.
            _Tmr = new Timer(MainRunTime, _AutoEvent, 0, 400);
        }

        protected void Stop()
        {
            // This only suspends the timer. Start disposes it and creates a new timer rather than
            // resuming this one.
            _Tmr?.Change(-1, -1);
        }

        /// <summary>
        /// Dictionary.Add throws on a duplicate component name, so names must be unique within each
        /// kind.
        /// </summary>
        private void InitializeAnalogIns()
        {
            _AnalogIns = new Dictionary<string, ICalibration<double>>();
            foreach (var ai in _Unicard.GetAnalogIns())
            {
                _AnalogIns.Add(ai.Name, ai);
            }
        }

        private void InitializeAnalogOuts()
        {
            _AnalogOuts = new Dictionary<string, IComponentSetValue<byte>>();
            foreach (var ao in _Unicard.GetAnalogOuts())
            {
                _AnalogOuts.Add(ao.Name, ao);
            }
        }

        private void InitializeCommunicationComponent(Prism.Events.IEventAggregator eventAggregator)
        {
            // The same name is passed for both text arguments of the communication component.
            _Communication = new UnicardCommunication(eventAggregator, BoardNumber, nameof(IsCommunicating), nameof(IsCommunicating));
        }

        private void InitializeDataComponents(Prism.Events.IEventAggregator eventAggregator)
        {
            _DataProcessed = new DataProcessed(eventAggregator, BoardNumber, nameof(DataProcessed), nameof(DataProcessed));
            _DataReceived = new DataReceived(eventAggregator, BoardNumber, nameof(DataReceived), nameof(DataReceived));
        }

        private void InitializePressureSensors()
        {
            _PressureSensors = new Dictionary<string, ICalibration<double>>();
            foreach (var ps in _Unicard.GetPressureSensors())
            {
                _PressureSensors.Add(ps.Name, ps);
            }
        }

        private void InitializeSolenoids()
        {
            _Solenoids = new Dictionary<string, IComponentSetValue<bool>>();
            foreach (var sol in _Unicard.GetSolenoids())
            {
                _Solenoids.Add(sol.Name, sol);
            }
        }

        private void InitializeTemperatureZones()
        {
            _TemperatureZones = new Dictionary<string, Interfaces.ITemperatureZone<double>>();
            foreach (var tz in _Unicard.GetTemperatureZones())
            {
                _TemperatureZones.Add(tz.Name, tz);
            }
        }

        private void InitializeTwoPosValves()
        {
            _TwoPosValves = new Dictionary<string, IComponentSetValue<bool>>();
            foreach (var tp in _Unicard.GetTwoPosValves())
            {
                _TwoPosValves.Add(tp.Name, tp);
            }
        }

        /// <summary>
        /// Calls for another board number are ignored.
        /// </summary>
        public void ImportCalibrationData(byte boardNumber, IEnumerable<Models.Serializable.CalibrationItem> calibrationData)
        {
            if (BoardNumber == boardNumber)
            {
                _Unicard.ImportCalibrationData(calibrationData);
            }
        }

        /// <summary>
        /// Returns an empty list for another board, a null extraction or no items; otherwise it
        /// returns a list copy of the items.
        /// </summary>
        public IEnumerable<Models.Serializable.CalibrationItem> ExportCalibrationData(byte boardNumber)
        {
            var result = new List<Models.Serializable.CalibrationItem>();

            if (BoardNumber == boardNumber)
            {
                var items = _Unicard.ExtractCalibrationData();
                if (items == null || !items.CalibrationItems.Any())
                {
                    return result;
                }
                return items.CalibrationItems.ToList();
            }

            return result;
        }

        private void MainRunTime(object state)
        {
            var autoEvent = (AutoResetEvent)state;

            // A tick that overlaps a still-running cycle is skipped, so reads and writes never
            // interleave on the port; the flag is tested and set in one step.
            if (Interlocked.Exchange(ref _Working, 1) == 1)
            {
                return;
            }

            Communicate();
            // Clearing the flag lets the next tick start a cycle.
            _Working = 0;
        }

        protected string LogDirectory { get; }

        /// <summary>
        /// Communicating while failures are at or below the threshold; a threshold of 2 allows
        /// counts 0, 1 and 2.
        /// </summary>
        private bool GetIsCommunicating()
        {
            if (_ComsFailedCount <= _Unicard.CommFailCountThreshold)
            {
                return true;
            }

            return false;
        }

        private void LogCommStateChange(bool isCommunicating)
        {
            var message = "Unicard communication DOWN, no reply from Unicard...";
            if (isCommunicating)
            {
                message = "Unicard communication UP, actively communicating...";
            }
            DebugLog.WriteToLog(LogDirectory, message, $"Unicard{BoardNumber}");
        }

        private void UpdateComsFailedCount(bool dataReceived)
        {
            if (dataReceived)
            {
                _ComsFailedCount = 0;
                return;
            }
            else if (_ComsFailedCount < int.MaxValue)
            {
                _ComsFailedCount++;
            }
        }

        public event System.Action UnicardCalibrationSaved;

        /// <summary>
        /// A throwing handler still ends the multicast call, so handlers after it in the invocation
        /// list do not run.
        /// </summary>
        private void RaiseUnicardCalibrationSaved()
        {
            try
            {
                UnicardCalibrationSaved?.Invoke();
            }
            catch
            {
                // Just here to ensure that handler exceptions do not impact execution
            }
        }

        protected event Action<bool, DateTimeOffset> CommunicationChanged;

        /// <summary>
        /// The explicit interface event forwards to the protected one, so interface subscribers and
        /// derived classes share one invocation list.
        /// </summary>
        event Action<bool, DateTimeOffset> INotifyCommunicationChanged.CommunicationChanged
        {
            add
            {
                CommunicationChanged += value;
            }
            remove
            {
                CommunicationChanged -= value;
            }
        }

        /// <summary>
        /// Passes the current IsCommunicating, which is true in test mode, with a UTC time. The
        /// data events below use local time instead.
        /// </summary>
        private void RaiseCommunicationChanged()
        {
            CommunicationChanged?.Invoke(IsCommunicating, DateTimeOffset.UtcNow);
        }

        protected internal void DisableCommunicationEventBroadcasts()
        {
            _Communication.SetCanPublishEvents(false);
        }

        protected internal void EnableCommunicationEventBroadcasts()
        {
            _Communication.SetCanPublishEvents(true);
        }

        protected event DataProcessedEventHandler DataProcessed;

        event DataProcessedEventHandler INotifyDataProcessed.DataProcessed
        {
            add
            {
                DataProcessed += value;
            }
            remove
            {
                DataProcessed -= value;
            }
        }

        protected event DataReceivedEventHandler DataReceived;

        event DataReceivedEventHandler INotifyDataReceived.DataReceived
        {
            add
            {
                DataReceived += value;
            }
            remove
            {
                DataReceived -= value;
            }
        }


        /// <summary>
        /// Stops publishing from both data components together; the DataReceived and DataProcessed
        /// events of this class are still raised.
        /// </summary>
        protected internal void DisableDataEventBroadcasts()
        {
            _DataReceived.SetCanPublishEvents(false);
            _DataProcessed.SetCanPublishEvents(false);
        }

        protected internal void EnableDataEventBroadcasts()
        {
            _DataReceived.SetCanPublishEvents(true);
            _DataProcessed.SetCanPublishEvents(true);
        }

        private void RaiseDataProcessed()
        {
            DataProcessed?.Invoke(this, DateTime.Now);
        }

        private void RaiseDataReceived()
        {
            DataReceived?.Invoke(this, DateTime.Now);
        }

        /// <summary>
        /// Finalization takes the non-disposing path, which leaves the timer, wait handle, safety
        /// trips and board model alone.
        /// </summary>
        ~UnicardController()
        {
            Dispose(false);
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            // Repeat calls return here, so each resource is released once.
            if (_Disposed)
            {
                return;
            }

            if (disposing)
            {
                // The timer is suspended before it is disposed.
                Stop();
                _Tmr?.Dispose();
                _AutoEvent?.Dispose();
                _SafetyTrips?.Dispose();
                _Unicard?.Dispose();
            }

            _RS232?.Dispose();

            _Disposed = true;
        }
    }
}
