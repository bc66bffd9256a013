using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;

using Belrador.Common.Functions;
using Belrador.MVVM.Utils.Reflection;
using Belrador.MVVM.ViewModels.Base;
using Belrador.SL2.Models.Base;
using Belrador.SL2.Models;

using Prism.Events;

using Belrador.MVVM.Events;
using Belrador.SLX.Events;
using Belrador.SLX.Events.Base;

namespace Belrador.SL2.ViewModels.Base
{
    /// <summary>
    /// Provides the base class for ViewModels interested in interface 
    /// properties on the model being of type <see cref="ICalibration{TValue}"/>.
    /// </summary>
    /// <typeparam name="TEvent">Type of <see cref="PubSubEvent{TEventArgs}"/>.</typeparam>
    /// <typeparam name="TEventArgs">Type of <see cref="PropertyChangedEventArgs"/>.</typeparam>
    /// <typeparam name="TValue">Type of the source value.</typeparam>
    public abstract class CalibrationItemViewModelBase<TEvent, TEventArgs, TValue> : BelradorViewModelBase, IDisposable
        where TEvent : PubSubEvent<TEventArgs>, new()
        where TEventArgs : PropertyChangedEventArgs, IGenericChangedEventArgs<TValue>, IComponentEventArgs<TValue>, new()
    {
        #region Fields
        /// <summary>
        /// When false, every event is accepted whatever its board number, and _BoardNumber is
        /// ignored.
        /// </summary>
        private readonly bool _FilterByBoardNumber;
        /// <summary>
        /// Compared against the BoardNumber carried by each incoming event; only consulted when
        /// _FilterByBoardNumber is true.
        /// </summary>
        private readonly byte _BoardNumber;
        private bool _Disposed;

        // The dictionary of components and the corresponding names assigned by the template.
        private readonly Dictionary<string, BindableCalibrationItem<TValue>> _Dictionary = new Dictionary<string, BindableCalibrationItem<TValue>>();

        // Types that will be associated, corresponding (generally) 1-to-1 with higher level DMUs.
        private readonly List<Type> _InterfaceTypes = new List<Type>();

        #endregion

        #region Constructor
        /// <summary>
        /// Creates a new <see cref="CalibrationItemViewModelBase{TEvent, TEventArgs, TValue}"/>
        /// </summary>
        public CalibrationItemViewModelBase()
        {
            
        }

        /// <summary>
        /// Creates a new <see cref="CalibrationItemViewModelBase{TEvent, TEventArgs, TValue}"/>
        /// </summary>
        /// <param name="eventAggregator">The <see cref="IEventAggregator"/> used for messaging.</param>
        /// <param name="interfaceType">The <see cref="Type"/> of interface associated to this model.</param>
        /// <param name="id">An internal reference to the ID associated with the model.</param>
        /// <param name="filterByBoardNumber">Indicates if the model should be filtered by a board number.</param>
        /// <param name="boardNumber">The board number the model should be filtered by.</param>
        public CalibrationItemViewModelBase(IEventAggregator eventAggregator, Type interfaceType,
            string id = null, bool filterByBoardNumber = false, byte boardNumber = 0)
            : this(eventAggregator, new List<Type> {interfaceType}, id, filterByBoardNumber, boardNumber)
        {

        }

        /// <summary>
        /// Creates a new <see cref="CalibrationItemViewModelBase{TEvent, TEventArgs, TValue}"/>
        /// </summary>
        /// <param name="eventAggregator">The <see cref="IEventAggregator"/> used for messaging.</param>
        /// <param name="interfaceTypes">A list of interface <see cref="Type"/>s associated to this model.</param>
        /// <param name="id">An internal reference to the ID associated with the model.</param>
        /// <param name="filterByBoardNumber">Indicates if the model should be filtered by a board number.</param>
        /// <param name="boardNumber">The board number the model should be filtered by.</param>
        public CalibrationItemViewModelBase(IEventAggregator eventAggregator, IEnumerable<Type> interfaceTypes,
            string id = null, bool filterByBoardNumber = false, byte boardNumber = 0)
            : base(eventAggregator)
        {
            // If the constructor is created by the viewmodel locator during design time
            // the code should proceed no further.
            //
            if (IsDesignTime) { return; }

            // Set the instance ID.
            ID = id;
            //

            // Validate and store any interface types.
            //
            if (interfaceTypes == null || !interfaceTypes.Any()) { throw new ArgumentException("interfaceTypes cannot be null or empty"); }

            // Each type is passed to Information.IsTypeInterface before anything is stored, so the
            // list is only added after every entry has been checked.
            foreach (var item in interfaceTypes)
            {
                Information.IsTypeInterface(item);
            }
            // Types are kept in the order given; GenerateDictionary walks them in this order, so
            // two interfaces declaring the same ICalibration property name make the second Add
            // throw.
            _InterfaceTypes.AddRange(interfaceTypes);
            //

            // Store filtering criteria.
            //
            _FilterByBoardNumber = filterByBoardNumber;
            // A board number of 0 is a real filter value when filtering is on, not a "no filter"
            // marker.
            _BoardNumber = boardNumber;
            //

            // Subscribe to the events that we are interested in.
            //
            SubscribeToEvents();
            //
        }
        #endregion

        #region Properties
        /// <summary>
        /// The internal id of the model.
        /// </summary>
        protected string ID { get; private set; }
        #endregion

        #region Methods

        /// <summary>
        /// Determines if a given object is a valid type and passes the filer conditions.
        /// </summary>
        /// <typeparam name="TOfEventArgs">The type to be evaluated.</typeparam>
        /// <param name="obj">The object possible to be valid.</param>
        /// <returns>True if it matches the filter; otherwise false.</returns>
        protected bool MatchesFilter<TOfEventArgs>(TOfEventArgs obj)
            where TOfEventArgs : PropertyChangedEventArgs, IGenericChangedEventArgs<TValue>, IComponentEventArgs<TValue>, new()
        {
            // Shared rule for all callbacks: with filtering off everything matches; with it on,
            // only events whose BoardNumber equals this instance's board number pass.
            return _FilterByBoardNumber == false || _BoardNumber == obj.BoardNumber;
        }
        #region Protected Methods
        /// <summary>
        /// True if the given key exits; otherwise false.
        /// </summary>
        /// <param name="key">The name of the component to lookup.</param>
        /// <returns>True if exists; otherwise false.</returns>
        protected bool ContainsKey(string key)
        {
            // Keys exist only for properties of type ICalibration<TValue> found at construction,
            // and the set is emptied on dispose.
            return _Dictionary.ContainsKey(key);
        }

        /// <summary>
        /// Gets a component from the internal sequence.
        /// </summary>
        /// <param name="name">The name of the component to get.</param>
        /// <returns>If found, an instance of <see cref="ICalibration{TValue}"/> is returned; otherwise null.</returns>
        protected virtual ICalibration<TValue> GetComponent([CallerMemberName] string name = "")
        {
            // If no name is provided abort.
            //
            if (string.IsNullOrEmpty(name)) { return null; }
            //

            // If the dictionary doesn't have the requested key,
            // then return null.
            //
            if (!_Dictionary.ContainsKey(name)) { return null; }
            //

            // Return the value.
            //
            return _Dictionary[name];
            //
        }

        /// <summary>
        /// Sets a component to the given value.
        /// </summary>
        /// <param name="key">The name of the component.</param>
        /// <param name="value">The value to be stored.</param>
        protected void SetPropertyValue(string key, TValue value)
        {
            // If no name is provided abort.
            //
            if (string.IsNullOrEmpty(key)) { return; }
            //

            // If the dictionary doesn't have the requested key,
            // then return null.
            //
            if (!_Dictionary.ContainsKey(key)) { return; }
            //

            // Set the value.
            //
            _Dictionary[key].Value = value;
            //
        }
        #endregion

        #region Private Methods
        /// <summary>
        /// Populates an internal dictionary with the all public property names defined on the 
        /// interfaces that were associated with this instance.
        /// </summary>
        private void GenerateDictionary()
        {
            // Iterate the given interface types that were defined in the 
            // constructor.
            foreach (var type in _InterfaceTypes)
            {
                // Iterate the public properties associated with each interface type.
                //
                foreach (var property in ReflectionHelper.GetPublicProperties(type))
                {
                    // PropertyType in the context above is the type of property,
                    // not the property value or property itself.  So we're looking
                    // for properties of type ICalibration<TValue>
                    if (property.PropertyType == typeof(ICalibration<TValue>))
                    {
                        // Creates the component to be stored in the dictionary.
                        var comp = new BindableCalibrationItem<TValue>(EventAggregator, property.Name);
                        // Dictionary.Add throws on a duplicate key, so each calibration property
                        // name must be unique across all associated interfaces.
                        _Dictionary.Add(property.Name, comp);
                    }
                }
                //
            }
        }


        /// <summary>
        /// Called when a change event has occurred.
        /// </summary>
        /// <param name="obj">An instance of the <see cref="TEventArgs"/> event.</param>
        protected virtual void OnChangeCallBack(TEventArgs obj)
        {
            // If it doesn't match the filter, return.
            //
            if (!MatchesFilter(obj)) { return; }
            //

            // Update the value associated with the property.
            //
            if (_Dictionary.ContainsKey(obj.PropertyName))
            {
                // Events for property names not in the dictionary, including those from other view
                // models, are silently dropped.
                _Dictionary[obj.PropertyName].Value = obj.Value;
            }
            //
        }

        /// <summary>
        /// Called as response to a gain changed event.
        /// </summary>
        /// <param name="obj">The <see cref="GainEventArgs"/> to store.</param>
        private void OnGainChangeCallBack(GainEventArgs obj)
        {
            // If it doesn't match the filter, return.
            //
            if (_FilterByBoardNumber && _BoardNumber != obj.BoardNumber) { return; }
            //

            // Update the value associated with the property.
            //
            if (_Dictionary.ContainsKey(obj.PropertyName))
            {
                // Gain, Zero and the other parts are updated separately from Value, so each event
                // type changes only its own part of the item.
                _Dictionary[obj.PropertyName].Gain.SetValue(obj.Value);
            }
            //
        }

        /// <summary>
        /// Called as response to a zero changed event.
        /// </summary>
        /// <param name="obj">The <see cref="ZeroEventArgs"/> to store.</param>
        private void OnZeroChangeCallBack(ZeroEventArgs obj)
        {
            // If it doesn't match the filter, return.
            //
            if (_FilterByBoardNumber && _BoardNumber != obj.BoardNumber) { return; }
            //

            // Update the value associated with the property.
            //
            if (_Dictionary.ContainsKey(obj.PropertyName))
            {
                _Dictionary[obj.PropertyName].Zero.SetValue(obj.Value);
            }
            //
        }
        #endregion

        /// <summary>
        /// The dictionary is built before the subscriptions, so no event reads it while it is
        /// being filled.
        /// </summary>
        private void SubscribeToEvents()
        {
            // Must run after _InterfaceTypes is filled, which the constructor ensures by calling
            // SubscribeToEvents last.
            GenerateDictionary();
            // With no event aggregator nothing is subscribed, but the dictionary is still
            // generated so lookups keep working.
            EventAggregator?.GetEvent<TEvent>().Subscribe(OnChangeCallBack);
            EventAggregator?.GetEvent<GainEvent>().Subscribe(OnGainChangeCallBack);
            EventAggregator?.GetEvent<ZeroEvent>().Subscribe(OnZeroChangeCallBack);
            EventAggregator?.GetEvent<DisplayNameEvent>().Subscribe(OnDisplayNameChangeCallBack);
            EventAggregator?.GetEvent<AverageValueEvent>().Subscribe(OnAverageValueChangeCallBack);
            EventAggregator?.GetEvent<RawValueEvent>().Subscribe(OnRawValueChangeCallBack);
            EventAggregator?.GetEvent<FormattedValueEvent>().Subscribe(OnFormattedValueChangeCallBack);
            EventAggregator?.GetEvent<FormattedAverageValueEvent>().Subscribe(OnFormattedAverageValueChangeCallBack);
        }

        /// <summary>
        /// Same filter and lookup rule as the other callbacks; only the FormattedAverageValue part
        /// of the item is touched.
        /// </summary>
        private void OnFormattedAverageValueChangeCallBack(FormattedAverageValueEventArgs obj)
        {
            // If it doesn't match the filter, return.
            //
            if (_FilterByBoardNumber && _BoardNumber != obj.BoardNumber) { return; }
            //

            // Update the value associated with the property.
            //
            if (_Dictionary.ContainsKey(obj.PropertyName))
            {
                _Dictionary[obj.PropertyName].FormattedAverageValue.SetValue(obj.Value);
            }
            //
        }

        /// <summary>
        /// Updates only the FormattedValue part; unknown names and other boards are ignored.
        /// </summary>
        private void OnFormattedValueChangeCallBack(FormattedValueEventArgs obj)
        {
            // If it doesn't match the filter, return.
            //
            if (_FilterByBoardNumber && _BoardNumber != obj.BoardNumber) { return; }
            //

            // Update the value associated with the property.
            //
            if (_Dictionary.ContainsKey(obj.PropertyName))
            {
                _Dictionary[obj.PropertyName].FormattedValue.SetValue(obj.Value);
            }
            //
        }

        /// <summary>
        /// Updates only the DisplayName part; unknown names and other boards are ignored.
        /// </summary>
        private void OnDisplayNameChangeCallBack(DisplayNameEventArgs obj)
        {
            // If it doesn't match the filter, return.
            //
            if (_FilterByBoardNumber && _BoardNumber != obj.BoardNumber) { return; }
            //

            // Update the value associated with the property.
            //
            if (_Dictionary.ContainsKey(obj.PropertyName))
            {
                _Dictionary[obj.PropertyName].DisplayName.SetValue(obj.Value);
            }
            //
        }

        /// <summary>
        /// Updates only the AverageValue part; unknown names and other boards are ignored.
        /// </summary>
        private void OnAverageValueChangeCallBack(AverageValueEventArgs obj)
        {
            // If it doesn't match the filter, return.
            //
            if (_FilterByBoardNumber && _BoardNumber != obj.BoardNumber) { return; }
            //

            // Update the value associated with the property.
            //
            if (_Dictionary.ContainsKey(obj.PropertyName))
            {
                _Dictionary[obj.PropertyName].AverageValue.SetValue(obj.Value);
            }
            //
        }

        /// <summary>
        /// Updates only the RawValue part; unknown names and other boards are ignored.
        /// </summary>
        private void OnRawValueChangeCallBack(RawValueEventArgs obj)
        {
            // If it doesn't match the filter, return.
            //
            if (_FilterByBoardNumber && _BoardNumber != obj.BoardNumber) { return; }
            //

            // Update the value associated with the property.
            //
            if (_Dictionary.ContainsKey(obj.PropertyName))
            {
                _Dictionary[obj.PropertyName].RawValue.SetValue(obj.Value);
            }
            //
        }

        #region Protected Methods
        /// <summary>
        /// Unsubscribes by delegate for each of the eight events subscribed in SubscribeToEvents;
        /// the two lists must stay in step or a handler remains registered.
        /// </summary>
        private void UnsubscribeFromEvents()
        {
            EventAggregator?.GetEvent<TEvent>().Unsubscribe(OnChangeCallBack);
            EventAggregator?.GetEvent<GainEvent>().Unsubscribe(OnGainChangeCallBack);
            EventAggregator?.GetEvent<ZeroEvent>().Unsubscribe(OnZeroChangeCallBack);
            EventAggregator?.GetEvent<DisplayNameEvent>().Unsubscribe(OnDisplayNameChangeCallBack);
            EventAggregator?.GetEvent<AverageValueEvent>().Unsubscribe(OnAverageValueChangeCallBack);
            EventAggregator?.GetEvent<RawValueEvent>().Unsubscribe(OnRawValueChangeCallBack);
            EventAggregator?.GetEvent<FormattedValueEvent>().Unsubscribe(OnFormattedValueChangeCallBack);
            EventAggregator?.GetEvent<FormattedAverageValueEvent>().Unsubscribe(OnFormattedAverageValueChangeCallBack);
            // After clearing, GetComponent returns null for every name and incoming updates are
            // dropped.
            _Dictionary.Clear();
        }

        /// <summary>
        /// The finalizer passes false, so unsubscribing and clearing only happen through an
        /// explicit Dispose.
        /// </summary>
        ~CalibrationItemViewModelBase()
        {
            Dispose(false);
        }

        /// <summary>
        /// Dispose of the current object.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Releases the unmanaged resources used by this instance and optionally disposes 
        /// any managed objects.
        /// </summary>
        /// <param name="disposing">The indiciator for disposing the object.</param>
        protected virtual void Dispose(bool disposing)
        {
            // Guards against repeated Dispose calls running the unsubscribe twice.
            if (_Disposed) { return; }

            if (disposing)
            {
                UnsubscribeFromEvents();
            }

            // Set whether or not managed cleanup ran, so a later Dispose(true) after finalization
            // does nothing.
            _Disposed = true;
        }
        #endregion
        #endregion
    }
}
