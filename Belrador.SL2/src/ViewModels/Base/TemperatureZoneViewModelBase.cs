/*
 * Keeps a table of temperature-zone items keyed by property name and keeps them up to date from
 * ten kinds of published events. The constructor checks the interface types, sets up an optional
 * board-number filter, then builds the table by reflection and subscribes. Each callback first
 * applies the board filter and checks that the event's property name is a key, then writes one
 * field of that item. Derived classes fetch items with GetComponent or GetComponents. Dispose
 * clears the table and unsubscribes; the finalizer only marks the object as disposed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using Belrador.Common.Functions;
using Belrador.MVVM.Events;
using Belrador.MVVM.Utils.Reflection;
using Belrador.MVVM.ViewModels.Base;
using Belrador.SL2.Interfaces;
using Belrador.SL2.Models;
using Belrador.SLX.Events;
using Belrador.SLX.Events.Base;
using Prism.Events;

namespace Belrador.SL2.ViewModels.Base
{
    public abstract class TemperatureZoneViewModelBase : BelradorViewModelBase, IDisposable
    {
        /// <summary>
        /// Key is a string that is of a property name
        /// </summary>
        private readonly Dictionary<string, TemperatureZoneItem> _Dictionary;
        /// <summary>
        /// When false, events from every board are accepted; it is also forced to false when no
        /// non-zero board number is given.
        /// </summary>
        private readonly bool _FilterByBoardNumber;
        /// <summary>
        /// Distinct, non-zero board numbers accepted while filtering is on.
        /// </summary>
        private readonly List<byte> _BoardNumbers = new List<byte>();
        private readonly List<Type> _InterfaceTypes = new List<Type>();
        private bool _Disposed;

        /// <summary>
        /// Sets up nothing: no table, no interface types and no subscriptions.
        /// </summary>
        public TemperatureZoneViewModelBase()
        {
            if (IsDesignTime) return;
        }

        /// <summary>
        /// The constructors that take board numbers turn filtering on; the others leave it off.
        /// </summary>
        public TemperatureZoneViewModelBase(IEventAggregator eventAggregator, Type interfaceType, IEnumerable<byte> boardNumbers)
            : this(eventAggregator, new List<Type> { interfaceType }, true, boardNumbers) { }

        public TemperatureZoneViewModelBase(IEventAggregator eventAggregator, Type interfaceType, byte boardNumber)
            : this(eventAggregator, new List<Type> { interfaceType }, true, new List<byte> { boardNumber }) { }

        public TemperatureZoneViewModelBase(IEventAggregator eventAggregator, Type interfaceType)
            : this(eventAggregator, new List<Type> { interfaceType }, false, null) { }

        public TemperatureZoneViewModelBase(IEventAggregator eventAggregator, IEnumerable<Type> interfaceTypes)
            : this(eventAggregator, interfaceTypes, false, null) { }

        public TemperatureZoneViewModelBase(IEventAggregator eventAggregator, IEnumerable<Type> interfaceTypes, byte boardNumber)
            : this(eventAggregator, interfaceTypes, true, new List<byte> { boardNumber }) { }

        /// <summary>
        /// Main constructor; all the others chain to it.
        /// </summary>
        public TemperatureZoneViewModelBase(IEventAggregator eventAggregator, IEnumerable<Type> interfaceTypes, bool filterByBoardNumber, IEnumerable<byte> boardNumbers)
            : base(eventAggregator)
        {
            if (IsDesignTime) return;

            // Throws before any state is stored, so a failed construction subscribes to nothing.
            if (interfaceTypes == null || !interfaceTypes.Any()) throw new ArgumentException("interfaceTypes cannot be null or empty");

            foreach (Type interfaceType in interfaceTypes)
            {
                Information.IsTypeInterface(interfaceType);
            }

            _InterfaceTypes.AddRange(interfaceTypes);
            _FilterByBoardNumber = filterByBoardNumber;
            if (_FilterByBoardNumber)
            {
                // Example: boards {0, 2, 2, 5} give a filter of {2, 5}; {0} or null turns
                // filtering off, so events from all boards are accepted. Board 0 is never kept in
                // the filter.
                if (boardNumbers != null && boardNumbers.Any(q => q != 0))
                {
                    _BoardNumbers.AddRange(boardNumbers.Where(q => q != 0).Distinct());
                }
                else _FilterByBoardNumber = false;
            }
            // The table must exist before SubscribeToEvents, which fills it.
            _Dictionary = new Dictionary<string, TemperatureZoneItem>();
            SubscribeToEvents();
        }

        protected IEnumerable<ITemperatureZone<double>> GetComponents()
        {
            return _Dictionary.Values;
        }

        /// <summary>
        /// With CallerMemberName, a derived property getter named, say, Zone1 can call
        /// GetComponent() and get the item keyed "Zone1". Outside design time, a name that is not
        /// in the table throws KeyNotFoundException.
        /// </summary>
        protected virtual ITemperatureZone<double> GetComponent([CallerMemberName]string name = "")
        {
            if (IsDesignTime)
            {
                // At design time a fresh item with a variance of 1 is returned and nothing is looked up.
                return new TemperatureZoneItem(EventAggregator, name, 1);
            }

            if (_Dictionary.ContainsKey(name)) return _Dictionary[name];
            throw new KeyNotFoundException(string.Format("Key {0} was not found in the dictionary", name));
        }

        /// <summary>
        /// Unlike the event callbacks, this applies no board filter and throws for an unknown name
        /// instead of ignoring it.
        /// </summary>
        public void SetDisplayName(string propertyName, string displayName)
        {
            if (IsDesignTime) return;

            if (_Dictionary.ContainsKey(propertyName))
            {
                _Dictionary[propertyName].DisplayName.SetValue(displayName);
            }
            else
            {
                throw new KeyNotFoundException(string.Format("Key {0} was not found in the dictionary", propertyName));
            }
        }

        /// <summary>
        /// Like every callback in this class, drops an event whose board fails the filter or whose
        /// property name is not in the table; otherwise it writes one field of the matching item.
        /// </summary>
        protected virtual void OnHeaterChangeCallBack(HeaterEventArgs e)
        {
            if (MatchesBoardNumberFilter(e.BoardNumber) && _Dictionary.ContainsKey(e.PropertyName))
                _Dictionary[e.PropertyName].Setpoint = e.Value;
        }

        /// <summary>
        /// Only properties whose type is exactly ITemperatureZone&lt;double&gt; or
        /// ITemperatureZoneReadOnly&lt;double&gt; get an item. Properties are visited interface by
        /// interface and sorted by declaring type's full name, and the first property with a given
        /// name wins: a same-named property found later, from another interface or declaring type,
        /// adds nothing.
        /// </summary>
        private void GenerateDictionary()
        {
            foreach (Type interfaceType in _InterfaceTypes)
            {
                PropertyInfo[] properties = ReflectionHelper.GetPublicProperties(interfaceType);

                foreach (PropertyInfo propertyInfo in properties.OrderBy(x => x.DeclaringType.FullName))
                {
                    if (propertyInfo.PropertyType != typeof(ITemperatureZone<double>) &&
                        propertyInfo.PropertyType != typeof(ITemperatureZoneReadOnly<double>)) continue;

                    TemperatureZoneItem item = new TemperatureZoneItem(EventAggregator, propertyInfo.Name, 1);

                    if (!_Dictionary.ContainsKey(propertyInfo.Name))
                        _Dictionary.Add(propertyInfo.Name, item);
                }
            }
        }

        /// <summary>
        /// Example: with filtering off, any board gives true; with the filter {2, 5}, board 5 gives
        /// true and board 3 gives false.
        /// </summary>
        private bool MatchesBoardNumberFilter(byte boardNumber)
        {
            if (!_FilterByBoardNumber) return true;
            return _BoardNumbers.Contains(boardNumber);
        }

        private void OnGainChangeCallBack(GainEventArgs e)
        {
            if (MatchesBoardNumberFilter(e.BoardNumber) && _Dictionary.ContainsKey(e.PropertyName))
                _Dictionary[e.PropertyName].Gain.SetValue(e.Value);
        }

        private void OnHeaterMaxChangeCallBack(HeaterMaxEventArgs e)
        {
            if (MatchesBoardNumberFilter(e.BoardNumber) && _Dictionary.ContainsKey(e.PropertyName))
                _Dictionary[e.PropertyName].HeaterMax = e.Value;
        }

        private void OnHeaterPowerChangeCallBack(HeaterPowerEventArgs e)
        {
            if (MatchesBoardNumberFilter(e.BoardNumber) && _Dictionary.ContainsKey(e.PropertyName))
                _Dictionary[e.PropertyName].HeaterPower = e.Value;
        }

        /// <summary>
        /// The tripped flag and the message are taken from the same event, so they stay in step.
        /// </summary>
        private void OnSafetyCallBack(SafetyEventArgs e)
        {
            if (MatchesBoardNumberFilter(e.BoardNumber) && _Dictionary.ContainsKey(e.PropertyName))
            {
                _Dictionary[e.PropertyName].IsSafetyTripped = e.Value;
                _Dictionary[e.PropertyName].SafetyMessage = e.Message;
            }
        }

        private void OnSetpointAliasChangeCallBack(SetpointAliasEventArgs e)
        {
            if (MatchesBoardNumberFilter(e.BoardNumber) && _Dictionary.ContainsKey(e.PropertyName))
                _Dictionary[e.PropertyName].SetpointAlias = e.Value;
        }

        private void OnSetpointAliasEnableChangeCallBack(SetpointAliasEnabledEventArgs e)
        {
            if (MatchesBoardNumberFilter(e.BoardNumber) && _Dictionary.ContainsKey(e.PropertyName))
                _Dictionary[e.PropertyName].IsSetpointAliasEnabled = e.Value;
        }

        private void OnThermoCoupleChangeCallBack(ThermoCoupleEventArgs e)
        {
            // The thermocouple reading goes into the item's Value.
            if (MatchesBoardNumberFilter(e.BoardNumber) && _Dictionary.ContainsKey(e.PropertyName))
                _Dictionary[e.PropertyName].Value = e.Value;
        }

        private void OnZeroChangeCallBack(ZeroEventArgs e)
        {
            if (MatchesBoardNumberFilter(e.BoardNumber) && _Dictionary.ContainsKey(e.PropertyName))
                _Dictionary[e.PropertyName].Zero.SetValue(e.Value);
        }

        private void OnDisplayNameChangeCallBack(DisplayNameEventArgs e)
        {
            if (MatchesBoardNumberFilter(e.BoardNumber) && _Dictionary.ContainsKey(e.PropertyName))
                _Dictionary[e.PropertyName].DisplayName.SetValue(e.Value);
        }

        /// <summary>
        /// The table is built before the null check, so items exist even without an aggregator; in
        /// that case no event ever updates them.
        /// </summary>
        private void SubscribeToEvents()
        {
            GenerateDictionary();
            if (EventAggregator == null) return;

            EventAggregator.GetEvent<ThermoCoupleEvent>().Subscribe(OnThermoCoupleChangeCallBack);
            EventAggregator.GetEvent<HeaterEvent>().Subscribe(OnHeaterChangeCallBack);
            EventAggregator.GetEvent<GainEvent>().Subscribe(OnGainChangeCallBack);
            EventAggregator.GetEvent<ZeroEvent>().Subscribe(OnZeroChangeCallBack);
            EventAggregator.GetEvent<HeaterMaxEvent>().Subscribe(OnHeaterMaxChangeCallBack);
            EventAggregator.GetEvent<HeaterPowerEvent>().Subscribe(OnHeaterPowerChangeCallBack);
            EventAggregator.GetEvent<SafetyEvent>().Subscribe(OnSafetyCallBack);
            EventAggregator.GetEvent<SetpointAliasEvent>().Subscribe(OnSetpointAliasChangeCallBack);
            EventAggregator.GetEvent<SetpointAliasEnabledEvent>().Subscribe(OnSetpointAliasEnableChangeCallBack);
            EventAggregator.GetEvent<DisplayNameEvent>().Subscribe(OnDisplayNameChangeCallBack);
        }

        /// <summary>
        /// Clearing first means that any event still delivered finds no key, and GetComponent
        /// throws afterwards.
        /// </summary>
        private void UnsubscribeFromEvents()
        {
            _Dictionary.Clear();
            if (EventAggregator == null) return;

            EventAggregator.GetEvent<ThermoCoupleEvent>().Unsubscribe(OnThermoCoupleChangeCallBack);
            EventAggregator.GetEvent<HeaterEvent>().Unsubscribe(OnHeaterChangeCallBack);
            EventAggregator.GetEvent<GainEvent>().Unsubscribe(OnGainChangeCallBack);
            EventAggregator.GetEvent<ZeroEvent>().Unsubscribe(OnZeroChangeCallBack);
            EventAggregator.GetEvent<HeaterMaxEvent>().Unsubscribe(OnHeaterMaxChangeCallBack);
            EventAggregator.GetEvent<HeaterPowerEvent>().Unsubscribe(OnHeaterPowerChangeCallBack);
            EventAggregator.GetEvent<SafetyEvent>().Unsubscribe(OnSafetyCallBack);
            EventAggregator.GetEvent<SetpointAliasEvent>().Unsubscribe(OnSetpointAliasChangeCallBack);
            EventAggregator.GetEvent<SetpointAliasEnabledEvent>().Unsubscribe(OnSetpointAliasEnableChangeCallBack);
            EventAggregator.GetEvent<DisplayNameEvent>().Unsubscribe(OnDisplayNameChangeCallBack);
        }

        /// <summary>
        /// Dispose(false) only sets the disposed flag; the finalizer never unsubscribes or clears
        /// the table.
        /// </summary>
        ~TemperatureZoneViewModelBase()
        {
            Dispose(false);
        }

        #region IDisposable Members

        /// <summary>
        /// Finalization is suppressed only after the full dispose has run.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        #endregion

        /// <summary>
        /// The flag makes repeated calls no-ops; only the disposing path clears the table and
        /// unsubscribes.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (_Disposed) return;

            if (disposing)
                UnsubscribeFromEvents();

            _Disposed = true;
        }
    }
}
