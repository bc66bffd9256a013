/*
 * Two view-model bases keep a data model in step with payloads from a Prism event, the second also
 * comparing a filter value. Each payload handed to OnChangeCallBack names a property and carries a
 * value. The name is looked up in the wrapper's property-info dictionary, and the value is written
 * into the current model by reflection. Model changes reported by the wrapper are re-raised on the
 * view model under the same names, so bindings refresh. Failures during an update are logged to a
 * file and to trace output rather than thrown. Dispose detaches that forwarding, disposes the
 * wrapper and nulls it before disposing the base.
 */
using Belrador.Logging;
using Belrador.MVVM.Events;
using Belrador.MVVM.Models;
using Belrador.MVVM.Models.Base;
using Belrador.MVVM.Utils.Reflection;
using Prism.Events;
using System;
using System.ComponentModel;
using System.Diagnostics;

namespace Belrador.MVVM.ViewModels.Base
{
    /// <summary>
    /// Subscribes to an event to update its internal data model.
    /// 
    /// TDataModel = The underlying data model sent over the event.
    /// <typeparamref name="TEventArgs"/> = The corresponding event args that should reflect the contain of the data model
    ///                    returns as the payload of the event.
    /// <typeparamref name="TValue"/> = The type of value that this should be
    /// </summary>
    public abstract class DataModelSubscriber<TDataModel, TEvent, TEventArgs, TValue> : SubViewModelBase<TEvent, TEventArgs>, IDisposable
        where TDataModel : class, IFileModel<TDataModel>, INotifyPropertyChanged, new()
        where TEvent : PubSubEvent<TEventArgs>, new()
        where TEventArgs : GenericChangedEventArgs<TValue>, new()
    {
        #region Constants
        /// <summary>
        /// Exceptions caught in OnChangeCallBack are written to this file.
        /// </summary>
        private const string ERROR_LOG_PATH = @"C:\SmartLabs\Data\ErrorLogs\DataModelSubscriberErrorLog.txt";
        #endregion Constants

        #region Private Fields
        /// <summary>
        /// Owns the current data model and its property-info lookup by name; created in the
        /// constructor and set to null in Dispose.
        /// </summary>
        private DataModelSubscriptionWrapper<TDataModel> _DataModelWrapper;
        private bool _Disposed;
        #endregion Private Fields

        #region Public Constructors
        /// <summary>
        /// Chains with no aggregator and no subscription, then applies the model's defaults; only
        /// this constructor calls SetDefaultValues, the others keep the model as given.
        /// </summary>
        public DataModelSubscriber() : this(null, false) { DataModel.SetDefaultValues(); }

        public DataModelSubscriber(IEventAggregator eventAggregator, bool isAutoSubscribe = true) : this(eventAggregator, new TDataModel(), isAutoSubscribe) { }

        /// <summary>
        /// The base receives false and subscription happens here instead, after the wrapper and the
        /// change forwarding exist; with isAutoSubscribe false, SubscribeToEventAggregator is not
        /// called here.
        /// </summary>
        public DataModelSubscriber(IEventAggregator eventAggregator, TDataModel initialModel, bool isAutoSubscribe = true) : base(eventAggregator, false)
        {
            _DataModelWrapper = new DataModelSubscriptionWrapper<TDataModel>(initialModel);
            SubscribeToDataModelPropertyChanged();

            if (isAutoSubscribe)
            {
                SubscribeToEventAggregator();
            }
        }
        #endregion Public Constructors
        #region Public Properties
        protected TDataModel DataModel { get { return _DataModelWrapper.DataModel; } private set { _DataModelWrapper.SetDataModel(value); } }
        #endregion Public Properties
        #region Public Methods
        /// <summary>
        /// Virtual so derived classes can change how the copy is made; by default it comes from the
        /// model's own ShallowClone.
        /// </summary>
        public virtual TDataModel ShallowCloneOfUnderLyingModel()
        {
            return DataModel.ShallowClone();
        }
        #endregion Public Methods
        #region Protected Methods
        /// <summary>
        /// A payload whose name the model lacks throws inside the try, is logged with the model
        /// type, and leaves the model unchanged; no exception leaves this method, and with no model
        /// the payload is ignored without logging.
        /// </summary>
        protected override void OnChangeCallBack(TEventArgs e)
        {
            if (DataModel == null)
            {
                return;
            }

            try
            {
                // Checked before the indexer so an unknown name yields a message naming both the
                // property and the model type.
                if (!_DataModelWrapper.DataModelPropertyInfoByName.ContainsKey(e.PropertyName))
                {
                    var modelType = DataModel.GetType();
                    throw new Exception($"The property name {e.PropertyName} does not exist in the property info dictionary of the data model {modelType.Name} of type {modelType}");
                }

                ReflectionHelper.SetValue(_DataModelWrapper.DataModelPropertyInfoByName[e.PropertyName], DataModel, e.Value);

            }
            catch (Exception ex)
            {
                ExceptionLogger.WriteToFile($"OnChangeCallBack: Data Model Type is {typeof(TDataModel).Name}", ex, ERROR_LOG_PATH);
                Trace.WriteLine(ex.Message);
                Trace.WriteLine(ex.StackTrace);
            }
        }
        #endregion Protected Methods
        #region Private Methods
        /// <summary>
        /// Same name as the model's property, so bindings to the view model refresh when the model
        /// changes.
        /// </summary>
        private void DataModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            RaisePropertyChanged(e.PropertyName);
        }
        private void SubscribeToDataModelPropertyChanged()
        {
            if (_DataModelWrapper != null)
            {
                _DataModelWrapper.PropertyChanged += DataModel_PropertyChanged;
            }
        }
        private void UnsubscribeFromDataModelPropertyChanged()
        {
            if (_DataModelWrapper != null)
            {
                _DataModelWrapper.PropertyChanged -= DataModel_PropertyChanged;
            }
        }

        #region IDisposable Implementation
        /// <summary>
        /// The managed part runs on the first call with disposing true; the wrapper is nulled even
        /// when disposing is false, and base.Dispose is reached on every call, repeats included.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (!_Disposed)
            {
                if (disposing)
                {
                    // Free up remaining Managed Resources
                    UnsubscribeFromDataModelPropertyChanged();
                    _DataModelWrapper.Dispose();
                }

                _DataModelWrapper = null;
                _Disposed = true;
            }

            base.Dispose(disposing);
        }
        #endregion IDisposable Implementation
        #endregion Private Methods
    }

    /// <summary>
    /// Subscribes to an event to update its internal data model.
    /// 
    /// TDataModel = The underlying data model sent over the event.
    /// <typeparamref name="TEventArgs"/> = The corresponding event args that should reflect the contain of the data model
    ///                    returns as the payload of the event.
    /// <typeparamref name="TValue"/> = The type of value that this should be
    /// </summary>
    public abstract class DataModelSubscriber<TDataModel, TEvent, TEventArgs, TValue, TFilter> : SubViewModelBase<TEvent, TEventArgs>, IDisposable
        where TDataModel : class, IFileModel<TDataModel>, INotifyPropertyChanged, new()
        where TEvent : PubSubEvent<TEventArgs>, new()
        where TEventArgs : GenericChangedEventArgs<TValue, TFilter>, new()
    {
        #region Constants
        private const string ERROR_LOG_PATH = @"C:\SmartLabs\Data\ErrorLogs\DataModelSubscriberErrorLog.txt";
        #endregion Constants

        #region Private Fields
        private DataModelSubscriptionWrapper<TDataModel> _DataModelWrapper;
        private bool _Disposed;
        #endregion Private Fields
        #region Public Constructors
        /// <summary>
        /// Passes default(TFilter): with an int filter this instance accepts only events whose
        /// filter is 0, with a reference type only those whose filter is null.
        /// </summary>
        public DataModelSubscriber() : this(null, default(TFilter), false) { DataModel.SetDefaultValues(); }

        public DataModelSubscriber(IEventAggregator eventAggregator, TFilter filter, bool isAutoSubscribe = true) : this(eventAggregator, filter, new TDataModel(), isAutoSubscribe) { }

        public DataModelSubscriber(IEventAggregator eventAggregator, TFilter filter, TDataModel initialModel, bool isAutoSubscribe = true) : base(eventAggregator, false)
        {
            _DataModelWrapper = new DataModelSubscriptionWrapper<TDataModel>(initialModel);
            // Fixed before any subscription; Filter has no other setter.
            Filter = filter;
            SubscribeToDataModelPropertyChanged();

            if (isAutoSubscribe)
            {
                SubscribeToEventAggregator();
            }
        }
        #endregion Public Constructors
        #region Public Properties
        protected TDataModel DataModel { get { return _DataModelWrapper.DataModel; } private set { _DataModelWrapper.SetDataModel(value); } }
        protected TFilter Filter { get; private set; }
        #endregion Public Properties
        #region Public Methods
        /// <summary>
        /// Unlike the four-parameter class, this is not virtual.
        /// </summary>
        public TDataModel ShallowCloneOfUnderLyingModel()
        {
            return DataModel.ShallowClone();
        }
        #endregion Public Methods
        #region Protected Methods
        /// <summary>
        /// Checks run in order: no model, filter mismatch, unknown property; only a payload passing
        /// all three changes the model. Example: Filter 2 with a payload filter 3 returns before
        /// the lookup, with nothing logged.
        /// </summary>
        protected override void OnChangeCallBack(TEventArgs e)
        {
            if (DataModel == null)
            {
                return;
            }

            // A null filter matches only a null event filter; events with another filter are
            // ignored silently.
            if (!object.Equals(Filter, e.Filter))
            {
                return;
            }

            try
            {
                if (!_DataModelWrapper.DataModelPropertyInfoByName.ContainsKey(e.PropertyName))
                {
                    var modelType = DataModel.GetType();
                    throw new Exception($"The property name {e.PropertyName} does not exist in the property info dictionary of the data model {modelType.Name} of type {modelType}");
                }

                ReflectionHelper.SetValue(_DataModelWrapper.DataModelPropertyInfoByName[e.PropertyName], DataModel, e.Value);

            }
            catch (Exception ex)
            {
                ExceptionLogger.WriteToFile($"OnChangeCallBack: Data Model Type is {typeof(TDataModel).Name}", ex, ERROR_LOG_PATH);
                Trace.WriteLine(ex.Message);
                Trace.WriteLine(ex.StackTrace);
            }
        }
        #endregion Protected Methods
        #region Private Methods
        private void DataModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            RaisePropertyChanged(e.PropertyName);
        }
        private void SubscribeToDataModelPropertyChanged()
        {
            if (_DataModelWrapper != null)
            {
                _DataModelWrapper.PropertyChanged += DataModel_PropertyChanged;
            }
        }
        private void UnsubscribeFromDataModelPropertyChanged()
        {
            if (_DataModelWrapper != null)
            {
                _DataModelWrapper.PropertyChanged -= DataModel_PropertyChanged;
            }
        }

        #region IDisposable Implementation
        /// <summary>
        /// Same order as the four-parameter class: unsubscribe, dispose the wrapper, null it, then
        /// base disposal.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (!_Disposed)
            {
                if (disposing)
                {
                    // Free up remaining Managed Resources
                    UnsubscribeFromDataModelPropertyChanged();
                    _DataModelWrapper.Dispose();
                }

                _DataModelWrapper = null;
                _Disposed = true;
            }

            base.Dispose(disposing);
        }
        #endregion IDisposable Implementation
        #endregion Private Methods
    }
}
