/*
 * Combines several per-board UnicardController objects, keyed by board number, behind one
 * controller. A component request by name goes to whichever board first claimed that name in a
 * shared name-to-board map. Per-type dictionaries gather components from every board.
 * Communication and data events are forwarded to two combined helper objects. A subclass calls
 * AddUnicard once per board and then Start, which runs a 400 ms timer whose tick reads all boards
 * and then writes all boards; a tick is skipped while the previous one still runs. Dispose stops
 * the timer before it releases the helpers and the boards.
 */
using Belrador.SL2.Interfaces;
using Belrador.SL2.Models;
using Belrador.SL2.Models.Base;
using Prism.Events;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading;

namespace Belrador.SL2.Controllers
{
    /// <summary>
    /// Abstract base; concrete subclasses decide which boards exist by calling AddUnicard and when
    /// polling begins by calling Start.
    /// </summary>
    public abstract class MultiUnicardController : Belrador.MVVM.Models.Base.EventAggregatorBase, IDisposable, IUnicardController, IUnicardComponents, IUnicardDataEvents
    {
        // ***** Fields

        private AutoResetEvent _AutoEvent;
        /// <summary>
        /// Collects communication state from every board passed to AddUnicard; CommunicationChanged
        /// subscriptions and IsCommunicating go through it.
        /// </summary>
        private readonly MultiUnicardCommunication _MultiUnicardCommunication;
        /// <summary>
        /// Collects data-received and data-processed state from every added board; the DataReceived
        /// and DataProcessed events are forwarded here.
        /// </summary>
        private readonly MultiUnicardDataEvents _MultiUnicardDataEvents;
        /// <summary>
        /// Polling timer; stays null when Start decides there is nothing to poll.
        /// </summary>
        private Timer _Tmr;
        /// <summary>
        /// Re-entrancy flag for MainRunTime: 1 while a tick is inside Communicate, 0 otherwise.
        /// </summary>
        private int _Working;

        /// <summary>
        /// Keyed by each component's ToString(), so two boards that expose components with the same
        /// text make AddUnicard throw on the second Add.
        /// </summary>
        private readonly Dictionary<string, ICalibration<double>> _AnalogIns = new Dictionary<string, ICalibration<double>>();
        /// <summary>
        /// Component name to board number; when several boards list the same name, the first board
        /// added keeps it.
        /// </summary>
        private readonly Dictionary<string, byte> _MasterMap = new Dictionary<string, byte>();
        private readonly SafetyTrips _SafetyTrips;
        private readonly Dictionary<string, ICalibration<double>> _PressureSensors = new Dictionary<string, ICalibration<double>>();
        private readonly Dictionary<string, IComponentSetValue<bool>> _Solenoids = new Dictionary<string, IComponentSetValue<bool>>();
        private readonly Dictionary<string, ITemperatureZone<double>> _TemperatureZones = new Dictionary<string, ITemperatureZone<double>>();
        private readonly Dictionary<string, IComponentSetValue<bool>> _TwoPosValves = new Dictionary<string, IComponentSetValue<bool>>();
        /// <summary>
        /// One entry per board number; adding a second controller with the same board number throws
        /// in AddUnicard.
        /// </summary>
        private readonly Dictionary<byte, UnicardController> _Unicards = new Dictionary<byte, UnicardController>();

        private bool _Disposed;
        private readonly Comports _Comports = new Comports();

        // ***** Constructors

        // Constructors
        public MultiUnicardController(IEventAggregator eventAggregator) : base(eventAggregator)
        {
            // The trip collection is labelled with the concrete subclass's type name, not with
            // "MultiUnicardController".
            _SafetyTrips = new SafetyTrips(GetType().Name);
            _MultiUnicardCommunication = new MultiUnicardCommunication(eventAggregator);
            _MultiUnicardDataEvents = new MultiUnicardDataEvents(eventAggregator); 
        }

        /// <summary>
        /// Key of the first entry the dictionary enumerates, or 0 (the default byte) when no board
        /// has been added yet.
        /// </summary>
        public byte BoardNumber => _Unicards.FirstOrDefault().Key;

        // ***** Events

        //IUnicardComponent Events

        //DataProcessed
        /// <summary>
        /// Event when data is processed back from the Unicard object
        /// </summary>
        protected event SLX.Events.Handlers.DataProcessedEventHandler DataProcessed
        {
            // Routes through the explicit interface implementation below, so subscribing by either
            // path lands on the same helper object.
            add => ((INotifyDataProcessed)this).DataProcessed += value;
            remove => ((INotifyDataProcessed)this).DataProcessed -= value;
        }

        event SLX.Events.Handlers.DataProcessedEventHandler INotifyDataProcessed.DataProcessed
        {
            add
            {
                // The subscription is forwarded to the combined data helper; if that helper were
                // null it would be dropped silently.
                if (_MultiUnicardDataEvents != null)
                    _MultiUnicardDataEvents.DataProcessed += value;
            }
            remove
            {
                if (_MultiUnicardDataEvents != null)
                    _MultiUnicardDataEvents.DataProcessed -= value;
            }
        }

        protected event Action<bool, DateTimeOffset> CommunicationChanged
        {
            // Same pattern as DataProcessed: the protected event and the interface event share one
            // subscriber list held by the communication helper.
            add => ((Common.Communication.INotifyCommunicationChanged)this).CommunicationChanged += value;
            remove => ((Common.Communication.INotifyCommunicationChanged)this).CommunicationChanged -= value;
        }

        event Action<bool, DateTimeOffset> Common.Communication.INotifyCommunicationChanged.CommunicationChanged
        {
            add
            {
                if (_MultiUnicardCommunication != null)
                    _MultiUnicardCommunication.CommunicationChanged += value;
            }

            remove
            {
                if (_MultiUnicardCommunication != null)
                    _MultiUnicardCommunication.CommunicationChanged -= value;
            }
        }

        //DataReceived
        protected event SLX.Events.Handlers.DataReceivedEventHandler DataReceived
        {
            add => ((INotifyDataReceived)this).DataReceived += value;
            remove => ((INotifyDataReceived)this).DataReceived -= value;
        }

        event SLX.Events.Handlers.DataReceivedEventHandler INotifyDataReceived.DataReceived
        {
            add
            {
                if (_MultiUnicardDataEvents != null)
                    _MultiUnicardDataEvents.DataReceived += value;
            }
            remove
            {
                if (_MultiUnicardDataEvents != null)
                    _MultiUnicardDataEvents.DataReceived -= value;
            }
        }

        /// <summary>
        /// All three flags are read straight from the helper objects and are not computed here.
        /// </summary>
        public bool IsCommunicating => _MultiUnicardCommunication.IsCommunicating;
        public bool IsDataProcessed => _MultiUnicardDataEvents.IsDataProcessed;
        public bool IsDataReceived => _MultiUnicardDataEvents.IsDataReceived;

        // ***** Public
        public ICalibration<double> GetAnalogIn([CallerMemberName] string name = null)
        {
            // The name defaults to the calling member's name through CallerMemberName. A subclass
            // property Heater1 that calls GetAnalogIn() looks up "Heater1", finds its board number
            // in the master map and asks that board for the component. A name that no added board
            // listed throws NotImplementedException.
            if (_MasterMap.ContainsKey(name))
                return _Unicards[_MasterMap[name]].GetAnalogIn(name);
            else
                throw new NotImplementedException($"Component {name} Not Found.");
        }

        /// <summary>
        /// Returns the live value view, so components from boards added later show up in a
        /// collection obtained earlier.
        /// </summary>
        public Dictionary<string, ICalibration<double>>.ValueCollection GetAnalogIns() => _AnalogIns.Values;

        /// <summary>
        /// The isValve overload only passes the flag through to the owning board; the routing is
        /// the same as in the other lookups.
        /// </summary>
        public IComponentSetValue<bool> GetAnalogOut(bool isValve, [CallerMemberName] string name = null)
        {
            if (_MasterMap.ContainsKey(name))
                return _Unicards[_MasterMap[name]].GetAnalogOut(isValve, name);
            else
                throw new NotImplementedException($"Component {name} Not Found.");
        }

        /// <summary>
        /// Same routing with no flag; this overload returns a byte-valued output rather than a bool
        /// one.
        /// </summary>
        public IComponentSetValue<byte> GetAnalogOut([CallerMemberName] string name = null)
        {
            if (_MasterMap.ContainsKey(name))
                return _Unicards[_MasterMap[name]].GetAnalogOut(name);
            else
                throw new NotImplementedException($"Component {name} Not Found.");
        }

        public IComponentValue<bool> GetGCIn([CallerMemberName] string name = null)
        {
            if (_MasterMap.ContainsKey(name))
                return _Unicards[_MasterMap[name]].GetGCIn(name);
            else
                throw new NotImplementedException($"Component {name} Not Found.");
        }

        public IComponentSetValue<bool> GetGCOut([CallerMemberName] string name = null)
        {
            if (_MasterMap.ContainsKey(name))
                return _Unicards[_MasterMap[name]].GetGCOut(name);
            else
                throw new NotImplementedException($"Component {name} Not Found.");
        }

        public IComponentSetValue<bool> GetMPOSBit([CallerMemberName] string name = null)
        {
            if (_MasterMap.ContainsKey(name))
                return _Unicards[_MasterMap[name]].GetMPOSBit(name);
            else
                throw new NotImplementedException($"Component {name} Not Found.");
        }

        public IComponentSetValue<bool> GetLED([CallerMemberName] string name = null)
        {
            if (_MasterMap.ContainsKey(name))
                return _Unicards[_MasterMap[name]].GetLED(name);
            else
                throw new NotImplementedException($"Component {name} Not Found.");
        }

        public IComponentSetValue<int> GetMultiPositionValve([CallerMemberName] string name = null)
        {
            if (_MasterMap.ContainsKey(name))
                return _Unicards[_MasterMap[name]].GetMultiPositionValve(name);
            else
                throw new NotImplementedException($"Component {name} Not Found.");
        }

        /// <summary>
        /// Single lookups route through the master map, while GetPressureSensors below reads the
        /// aggregated dictionary keyed by ToString(); the two key schemes are separate.
        /// </summary>
        public ICalibration<double> GetPressureSensor([CallerMemberName] string name = null)
        {
            if (_MasterMap.ContainsKey(name))
                return _Unicards[_MasterMap[name]].GetPressureSensor(name);
            else
                throw new NotImplementedException($"Component {name} Not Found.");
        }

        public Dictionary<string, ICalibration<double>>.ValueCollection GetPressureSensors() => _PressureSensors.Values;

        public IComponentSetValue<bool> GetSolenoid([CallerMemberName] string name = null)
        {
            if (_MasterMap.ContainsKey(name))
                return _Unicards[_MasterMap[name]].GetSolenoid(name);
            else
                throw new NotImplementedException($"Component {name} Not Found.");
        }

        public Dictionary<string, IComponentSetValue<bool>>.ValueCollection GetSolenoids() => _Solenoids.Values;

        /// <summary>
        /// Same routing as the parameterless overload, with isValve passed through to the board.
        /// </summary>
        public ITemperatureZone<bool> GetTemperatureZone(bool isValve, [CallerMemberName] string name = null)
        {
            if (_MasterMap.ContainsKey(name))
                return _Unicards[_MasterMap[name]].GetTemperatureZone(isValve, name);
            else
                throw new NotImplementedException($"Component {name} Not Found.");
        }

        public ITemperatureZone<double> GetTemperatureZone([CallerMemberName] string name = null)
        {
            if (_MasterMap.ContainsKey(name))
                return _Unicards[_MasterMap[name]].GetTemperatureZone(name);
            else
                throw new NotImplementedException($"Component {name} Not Found.");
        }

        public Dictionary<string, ITemperatureZone<double>>.ValueCollection GetTemperatureZones() => _TemperatureZones.Values;

        public IComponentSetValue<bool> GetTwoPosValve([CallerMemberName] string name = null)
        {
            if (_MasterMap.ContainsKey(name))
                return _Unicards[_MasterMap[name]].GetTwoPosValve(name);
            else
                throw new NotImplementedException($"Component {name} Not Found.");
        }

        public Dictionary<string, IComponentSetValue<bool>>.ValueCollection GetTwoPosValves() => _TwoPosValves.Values;

        public ICalibration<double> GetVoltageSensor([CallerMemberName] string name = null)
        {
            if (_MasterMap.ContainsKey(name))
                return _Unicards[_MasterMap[name]].GetVoltageSensor(name);
            else
                throw new NotImplementedException($"Component {name} Not Found.");
        }

        /// <summary>
        /// Boards refresh first, then the combined communication and data helpers, so the helpers
        /// see each board's refreshed state.
        /// </summary>
        public virtual void Refresh()
        {
            foreach (var unicardController in _Unicards.Values)
                unicardController.Refresh();

            _MultiUnicardCommunication.Refresh();
            _MultiUnicardDataEvents.Refresh();
        }

        ///<inheritdoc/>
        public void RefreshComponent(string name)
        {
            // Uses the same name routing as the Get methods, and throws for names no board
            // claimed.
            if (_MasterMap.ContainsKey(name))
                _Unicards[_MasterMap[name]].RefreshComponent(name);
            else
                throw new NotImplementedException($"Component {name} Not Found.");
        }

        /// <inheritdoc/>
        public void SaveCalibrationData()
        {
            // Each board saves its own calibration in dictionary order; the saved event fires
            // once, after all boards have finished.
            foreach (var unicardController in _Unicards)
                unicardController.Value.SaveCalibrationData();

            RaiseUnicardCalibrationSaved();
        }

        /// <inheritdoc />
        public void SendLinkActive()
        {
            // Sent to every board; with no boards added this does nothing.
            foreach (var unicardController in _Unicards)
                unicardController.Value.SendLinkActive();
        }

        /// <inheritdoc />
        public void ShutDown()
        {
            // Only asks each board to shut down; the timer keeps running until Dispose.
            foreach (var unicardController in _Unicards)
                unicardController.Value.ShutDown();
        }
        public IComports Comports => _Comports;

        public ISafetyTrips SafetyTrips => _SafetyTrips;

        ///<inheritdoc/>
        public string CommunicationErrorMessage => _Unicards.FirstOrDefault().Value?.CommunicationErrorMessage ?? string.Empty;

        /// <summary>
        /// The order of steps matters. The board is registered and its names mapped first; then its
        /// components are copied into the aggregate dictionaries; then its port is opened and it is
        /// initialised; only after that is it attached to the helpers, the port list and the trip
        /// listeners.
        /// </summary>
        protected void AddUnicard(UnicardController unicardController)
        {
            // Throws before any other state changes if the board number is already present.
            _Unicards.Add(unicardController.BoardNumber, unicardController);

            // Only names not yet claimed are added, so an earlier board keeps shared names.
            foreach (var key in unicardController.MapBase.GetMapItemValues())
            {
                if (!_MasterMap.ContainsKey(key))
                    _MasterMap.Add(key, unicardController.BoardNumber);
            }

            // An exception here, from a duplicate ToString key, leaves the board already present
            // in _Unicards and _MasterMap but without its later setup steps.
            InitializeSolenoids(unicardController);
            InitializeTwoPosValves(unicardController);
            InitializeTemperatureZones(unicardController);
            InitializePressureSensors(unicardController);
            InitializeAnalogIns(unicardController);

            // The port is opened and the board's own data-event broadcasts are disabled before
            // InitialProcess runs.
            unicardController.OpenRS232Comport();
            unicardController.DisableDataEventBroadcasts();
            unicardController.InitialProcess();

            _MultiUnicardCommunication.Add(unicardController);
            _MultiUnicardDataEvents.Add(unicardController);

            // The port entry is named from the board number, for example board 3 gives "Unicard3".
            _Comports.AddComportItem(new ComportItem($"Unicard{unicardController.BoardNumber}",
                                                      unicardController.BoardNumber,
                                                      unicardController.Comport));

            // The board's safety trips are attached to the shared trip collection, which is what
            // SafetyTrips exposes.
            _SafetyTrips.AddListeners(unicardController.SafetyTrips);
        }

        /// <summary>
        /// Every board is read before any board is written, so writes in one cycle follow a
        /// complete round of reads.
        /// </summary>
        protected virtual void Communicate()
        {
            foreach (var unicardController in _Unicards.Values)
                unicardController.Read();

            foreach (var unicardController in _Unicards.Values)
                unicardController.Write();
        }

        /// <summary>
        /// Raised once per SaveCalibrationData call, after every board has saved.
        /// </summary>
        public event Action UnicardCalibrationSaved;

        /// <summary>
        /// Exceptions from handlers are swallowed, so a failing subscriber cannot fail the save.
        /// Handlers listed after the throwing one in the invocation list do not run.
        /// </summary>
        private void RaiseUnicardCalibrationSaved()
        {
            try
            {
                UnicardCalibrationSaved?.Invoke();
            }
            catch
            {
            }
        }

        /// <summary>
        /// Acts on the combined helper; each board's own broadcasts were already disabled in
        /// AddUnicard.
        /// </summary>
        protected void DisableDataEventBroadcasts()
        {
            if (_MultiUnicardDataEvents != null)
                _MultiUnicardDataEvents.DisableDataEventBroadcasts();
        }

        protected void EnableDataEventBroadcasts()
        {
            if (_MultiUnicardDataEvents != null)
                _MultiUnicardDataEvents.EnableDataEventBroadcasts();
        }

        /// <summary>
        /// No timer is created when every board has port 0 and is not in internal test mode. All()
        /// on an empty dictionary is true, so with no boards Start does nothing. One board with a
        /// non-zero port, or in test mode, is enough to start polling.
        /// </summary>
        protected virtual void Start()
        {
            if (_Unicards.All(q => (q.Value != null) && (q.Value.Comport == 0) && !q.Value.IsTestModeInternal))
                return;

            _AutoEvent = new AutoResetEvent(false);
            // Due time 0 makes the first tick run immediately; later ticks come every 400 ms on
            // thread-pool threads.
            _Tmr = new Timer(MainRunTime, _AutoEvent, 0, 400);
        }

        /// <summary>
        /// A null sequence and an unknown board number are both ignored without error.
        /// </summary>
        public void ImportCalibrationData(byte boardNumber, IEnumerable<Belrador.SL2.Models.Serializable.CalibrationItem> calibrationData)
        {
            if (calibrationData == null)
                return;

            if(_Unicards.ContainsKey(boardNumber))
                _Unicards[boardNumber].ImportCalibrationData(boardNumber, calibrationData);
        }

        /// <summary>
        /// An unknown board number yields an empty list, not null.
        /// </summary>
        public IEnumerable<Belrador.SL2.Models.Serializable.CalibrationItem> ExportCalibrationData(byte boardNumber)
        {
            if (_Unicards.ContainsKey(boardNumber))
                return _Unicards[boardNumber].ExportCalibrationData(boardNumber);

            return new List<Belrador.SL2.Models.Serializable.CalibrationItem>();
        }

        // ***** Private
        private void InitializeAnalogIns(UnicardController unicardController)
        {
            // The component's ToString() text is its key; a repeated text throws
            // ArgumentException.
            foreach (var value in unicardController.GetAnalogIns())
                _AnalogIns.Add(value.ToString(), value);
        }

        private void InitializePressureSensors(UnicardController unicardController)
        {
            foreach (var value in unicardController.GetPressureSensors())
                _PressureSensors.Add(value.ToString(), value);
        }

        private void InitializeSolenoids(UnicardController unicardController)
        {
            foreach (var value in unicardController.GetSolenoids())
                _Solenoids.Add(value.ToString(), value);
        }

        private void InitializeTemperatureZones(UnicardController unicardController)
        {
            foreach (var value in unicardController.GetTemperatureZones())
                _TemperatureZones.Add(value.ToString(), value);
        }

        private void InitializeTwoPosValves(UnicardController unicardController)
        {
            foreach (var value in unicardController.GetTwoPosValves())
                _TwoPosValves.Add(value.ToString(), value);
        }

        /// <summary>
        /// Runs on a timer thread; the state is the AutoResetEvent passed in Start.
        /// </summary>
        private void MainRunTime(object state)
        {
            var autoEvent = (AutoResetEvent)state;

            // Exchange sets the flag to 1 and returns the old value; if the old value was already
            // 1, another tick is still communicating and this tick is skipped, not queued.
            if (Interlocked.Exchange(ref _Working, 1) == 1)
                return;

            Communicate();
            // Cleared only after Communicate returns, so the next tick may enter.
            _Working = 0;
        }

        // ***** IDisposable Implementation

        /// <summary>
        /// Finalizer
        /// </summary>
        ~MultiUnicardController()
        {
            // On the finalizer path only the disposed flag is set; managed members are not
            // touched.
            Dispose(false);
        }

        ///<inheritdoc/>
        public void Dispose()
        {
            // The finalizer is suppressed because managed cleanup has already run.
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            // A second call returns at once, so Dispose is idempotent.
            if (_Disposed)
                return;

            if (disposing)
            {
                // The timer goes first, so no tick polls the boards disposed below.
                _Tmr?.Dispose();
                // The wait handle is released after the timer that receives it as state.
                _AutoEvent?.Dispose();

                //Generic Base
                _MultiUnicardCommunication?.Dispose();
                // Helpers are disposed before the boards they were built from.
                _MultiUnicardDataEvents?.Dispose();
                _SafetyTrips?.Dispose();
                
                //Specific Implementation
                foreach (var item in _Unicards)
                    item.Value.Dispose();
            }

            // Set on both the disposing and the finalizer path.
            _Disposed = true;
        }
    }

    /// <summary>
    /// Typed variant of a single-board controller: Map casts MapBase to TMap on each access.
    /// </summary>
    public abstract class UnicardController<TMap> : UnicardController where TMap : MapBase
    {
        // ***** Constructors

        // From Params Object
        public UnicardController(IUnicardControllerParameters parameters) : base(parameters) { }

        /// <summary>
        /// The map is accepted as MapBase, so a map that is not a TMap is only detected when Map is
        /// read, as an InvalidCastException.
        /// </summary>
        public UnicardController(IEventAggregator eventAggregator, MapBase map, byte boardNumber, byte comport) : base(eventAggregator, map, boardNumber, comport) { }

        // ***** Properties
        public TMap Map => (TMap)MapBase;
    }
}
