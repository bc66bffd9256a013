using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;

using Belrador.Common.Functions;
using Belrador.MVVM.Utils.Reflection;
using Belrador.MVVM.ViewModels.Base;
using Belrador.SL2.Models;
using Belrador.SLX.Events.Base;

using Prism.Events;

using Belrador.MVVM.Events;

namespace Belrador.SL2.ViewModels.Base
{
    /// <summary>
    /// Provides a base class for using the <see cref="BindableItem{TValue}"/> models
    /// on the view with the ability to filter by board number.
    /// </summary>
    /// <typeparam name="TEvent">Type of <see cref="PubSubEvent{TEventArgs}"/>.</typeparam>
    /// <typeparam name="TEventArgs">Type of <see cref="PropertyChangedEventArgs"/>.</typeparam>
    /// <typeparam name="TValue">Type of the source value.</typeparam>
    public abstract class ComponentsViewModelBase<TEvent, TEventArgs, TValue> : BelradorViewModelBase, IDisposable
        where TEvent : PubSubEvent<TEventArgs>, new()
        where TEventArgs : PropertyChangedEventArgs, IGenericChangedEventArgs<TValue>, IComponentEventArgs<TValue>, new()
    {
        #region Fields
        /// <summary>
        /// Unlike the calibration base, every public property of each interface gets an entry,
        /// whatever its type.
        /// </summary>
        private readonly Dictionary<string, BindableItem<TValue>> _Dictionary = new Dictionary<string, BindableItem<TValue>>();
        private readonly byte _BoardNumber;
        /// <summary>
        /// When false, events from every board are applied and _BoardNumber is not used.
        /// </summary>
        private readonly bool _FilterByBoardNumber;

        // Types that will be associated, corresponding (generally) 1-to-1 with higher level DMUs.
        private readonly List<Type> _InterfaceTypes = new List<Type>();
        /// <summary>
        /// Kept so the single TEvent subscription can be removed by token in UnsubscribeFromEvents.
        /// </summary>
        private SubscriptionToken _SubscriptionToken;
        private bool _Disposed;
        #endregion

        #region Constructor


        /// <summary>
        /// Creates the <see cref="ComponentsViewModelBase{TEvent, TEventArgs, TValue}"/>
        /// </summary>
        public ComponentsViewModelBase()
        {
            
        }

        /// <summary>
        /// Creates the <see cref="ComponentsViewModelBase{TEvent, TEventArgs, TValue}"/>
        /// </summary>
        /// <param name="eventAggregator">The <see cref="EventAggregator"/> to be used for Pub/Sub model.</param>
        /// <param name="interfaceType">The <see cref="Type"/> to be used for this model.</param>
        /// <param name="filterByBoardNumber">True if it should be filtered by a board number; otherwise false.</param>
        /// <param name="boardNumber">The board number to be filtered by.</param>
        public ComponentsViewModelBase(IEventAggregator eventAggregator, Type interfaceType,
            bool filterByBoardNumber = false, byte boardNumber = 0)
            : this(eventAggregator, new List<Type>{interfaceType}, filterByBoardNumber, boardNumber)
        {
            
        }

        /// <summary>
        /// Creates the <see cref="ComponentsViewModelBase{TEvent, TEventArgs, TValue}"/>
        /// </summary>
        /// <param name="eventAggregator">The <see cref="EventAggregator"/> to be used for Pub/Sub model.</param>
        /// <param name="interfaceTypes">The <see cref="IEnumerable{T}"/> listing of <see cref="Type"/>s to be used as the model.</param>
        /// <param name="filterByBoardNumber">True if it should be filtered by a board number; otherwise false.</param>
        /// <param name="boardNumber">The board number to be filtered by.</param>
        public ComponentsViewModelBase(IEventAggregator eventAggregator, IEnumerable<Type> interfaceTypes,
            bool filterByBoardNumber = false, byte boardNumber = 0)
            : base(eventAggregator)
        {
            // If the constructor is created by the viewmodel locator during design time
            // the code should proceed no further.
            //
            if (IsDesignTime) { return; }
            //

            // Validate and store any interface types.
            //
            if (interfaceTypes == null || !interfaceTypes.Any()) { throw new ArgumentException("interfaceTypes cannot be null or empty"); }

            // Each type goes through Information.IsTypeInterface before any are stored.
            foreach (var item in interfaceTypes)
            {
                Information.IsTypeInterface(item);
            }
            // Order matters: a property name repeated across interfaces makes GenerateDictionary
            // throw on the duplicate Add.
            _InterfaceTypes.AddRange(interfaceTypes);
            //

            // Store filtering criteria.
            //
            _FilterByBoardNumber = filterByBoardNumber;
            _BoardNumber = boardNumber;
            //

            // Subscribe to the events that we are interested in.
            //
            SubscribeToEvents();
            //
        }

        #endregion

        #region Methods

        #region Protected Methods

        /// <summary>
        /// True if the given key exits; otherwise false.
        /// </summary>
        /// <param name="key">The name of the component to lookup.</param>
        /// <returns>True if exists; otherwise false.</returns>
        protected bool ContainsKey(string key)
        {
            return _Dictionary.ContainsKey(key);
        }

        /// <summary>
        /// Gets a component from the internal sequence.
        /// </summary>
        /// <param name="name">The name of the component to get.</param>
        /// <returns>If found, an instance of <see cref="BindableItem{TValue}"/> is returned; otherwise null.</returns>
        protected virtual BindableItem<TValue> GetComponent([CallerMemberName] string name = "")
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
        /// Determines if a given object is a valid type and passes the filer conditions.
        /// </summary>
        /// <typeparam name="TOfEventArgs">The type to be evaluated.</typeparam>
        /// <param name="obj">The object possible to be valid.</param>
        /// <returns>True if it matches the filter; otherwise false.</returns>
        protected bool MatchesFilter<TOfEventArgs>(TOfEventArgs obj)
            where TOfEventArgs : PropertyChangedEventArgs, IGenericChangedEventArgs<TValue>, IComponentEventArgs<TValue>, new()
        {
            // Filtering off accepts all events; filtering on accepts only a matching BoardNumber.
            return _FilterByBoardNumber == false || _BoardNumber == obj.BoardNumber;
        }

        /// <summary>
        /// Sets the value of an indiviudal propery based on the given key.
        /// </summary>
        /// <param name="key">The name of the propery to be set.</param>
        /// <param name="value">The vlaue to be assigned.</param>
        protected void SetPropertyValue(string key, TValue value)
        {
            // No key check here, so an unknown or null key throws instead of being ignored as in
            // GetComponent.
            _Dictionary[key].Value = value;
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
                foreach (PropertyInfo property in ReflectionHelper.GetPublicProperties(type))
                {
                    // Creates the component to be stored in the dictionary.
                    var comp = new BindableItem<TValue>(property.Name);
                    // Forwards each item's change notifications so bindings on this view model
                    // refresh; removed again in UnsubscribeFromEvents.
                    comp.PropertyChanged += T_PropertyChanged;
                    // Throws on a duplicate property name across the associated interfaces.
                    _Dictionary.Add(property.Name, comp);
                }
            }
        }


        /// <summary>
        /// Events for other boards or unknown property names are ignored.
        /// </summary>
        private void OnChangeCallBack(TEventArgs obj)
        {
            // If it doesn't match the filter, return.
            //
            if (_FilterByBoardNumber && _BoardNumber != obj.BoardNumber) { return; }
            //

            // Update the value associated with the property.
            //
            if (_Dictionary.Keys.Contains(obj.PropertyName))
            {
                _Dictionary[obj.PropertyName].Value = obj.Value;
            }
            //
        }
        #endregion

        #region Protected Methods

        /// <summary>
        /// The dictionary is filled before the subscription, so no event reads it while it is
        /// being built.
        /// </summary>
        private void SubscribeToEvents()
        {
            GenerateDictionary();
            // The token is null when there is no event aggregator, which UnsubscribeFromEvents
            // checks for.
            _SubscriptionToken = EventAggregator?.GetEvent<TEvent>().Subscribe(OnChangeCallBack);
        }

        /// <summary>
        /// The item's own property name is raised on this view model, then subclasses get a hook
        /// through AfterPropertyChanged.
        /// </summary>
        private void T_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            RaisePropertyChanged(e.PropertyName);
            AfterPropertyChanged(e.PropertyName);
        }

        /// <summary>
        /// Event that get's raised after a property has been changed.
        /// </summary>
        /// <param name="propertyName">The name of the argument associated with the change.</param>
        protected virtual void AfterPropertyChanged(string propertyName)
        {
        }

        private void UnsubscribeFromEvents()
        {
            // Handlers are detached before the dictionary is cleared, since the items cannot be
            // reached afterwards.
            foreach (KeyValuePair<string, BindableItem<TValue>> item in _Dictionary)
            {
                item.Value.PropertyChanged -= T_PropertyChanged;
            }

            _Dictionary.Clear();

            // Both checks are needed because the token is only set when an event aggregator was
            // present.
            if (EventAggregator != null && _SubscriptionToken != null)
            {
                EventAggregator.GetEvent<TEvent>().Unsubscribe(_SubscriptionToken);
            }
        }

        /// <summary>
        /// The finalizer passes false, so handlers are only detached through an explicit Dispose.
        /// </summary>
        ~ComponentsViewModelBase()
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
            // Makes repeated Dispose calls harmless.
            if (_Disposed) { return; }

            if (disposing)
            {
                UnsubscribeFromEvents();
            }

            _Disposed = true;
        }
        #endregion

        #endregion
    }
}
