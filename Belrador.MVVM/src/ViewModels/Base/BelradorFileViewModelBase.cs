using Belrador.MVVM.Models;
using Prism.Events;
using System;
using System.ComponentModel;

namespace Belrador.MVVM.ViewModels.Base
{
    /// <summary>
    /// This constrains the data model to an interface of <see cref="IDataModelPublisher{TModel}"/> which allows any data model
    /// class to publish its changes using Prism's <see cref="IEventAggregator"/>...
    /// </summary>
    public abstract class BelradorFileViewModelBase<TModel, TPublisher> : BelradorFileViewModelBase<TModel>
        where TModel : class, INotifyPropertyChanged, new()
        where TPublisher : IDataModelPublisher<TModel>, INotifyPropertyChanged, IDisposable, new()
    {
        #region Private Fields
        private bool _Disposed;
        /// <summary>
        /// Created with the view model; it has no aggregator until SetPublisherEventAggregator is
        /// called.
        /// </summary>
        private TPublisher _Publisher = new TPublisher();
        #endregion Private Fields

        #region Public Constructors
        public BelradorFileViewModelBase() : base()
        {
            SubscribeToPublisherPropertyChanged();
        }

        public BelradorFileViewModelBase(IEventAggregator eventAggregator) : this()
        {
            SetPublisherEventAggregator(eventAggregator);
        }
        #endregion

        #region Public methods that call publisher methods with matching names
        //
        // These re-route the calls so derived objects have access to these methods but don't need to deal
        // with the publisher notation of underscores...
        //

        /// <summary>
        /// Calls <see cref="IDataModelPublisher{TModel}.DisableOnPropertyChangedRebroadcast"/>
        /// </summary>
        protected void DisableOnPropertyChangedRebroadcast()
        {
            _Publisher.DisableOnPropertyChangedRebroadcast();
        }

        /// <summary>
        /// Calls <see cref="IDataModelPublisher{TModel}.EnableOnPropertyChangedRebroadcast"/>
        /// </summary>
        protected void EnableOnPropertyChangedRebroadcast()
        {
            _Publisher.EnableOnPropertyChangedRebroadcast();
        }

        /// <summary>
        /// Calls <see cref="IDataModelPublisher{TModel}.RepublishAll"/>
        /// </summary>
        protected void RepublishAll()
        {
            _Publisher.RepublishAll();
        }
        #endregion

        #region Data Model Publiser Wrapper
        /// <summary>
        /// Wrapper function that stops and then starts publishing on the new model.
        /// </summary>
        protected override void SetModel(TModel model)
        {
            // Stopping before the base swaps the model keeps the old model's changes from being
            // published under the new model.
            StopPublishing();
            base.SetModel(model);
            StartPublishing(model);
        }

        /// <summary>
        /// Sets publisher event aggregator.
        /// Used in derived implementation if the publisher is created after the fact.
        /// </summary>
        protected void SetPublisherEventAggregator(IEventAggregator eventAggregator)
        {
            _Publisher.SetEventAggregator(eventAggregator);
        }

        /// <summary>
        /// Starts publishing the specified data model using Prism's event aggregator.
        /// </summary>
        public void StartPublishing(TModel dataModel)
        {
            _Publisher.StartPublishing(dataModel);
        }

        /// <summary>
        /// Stops publishing using prism's event aggregator.
        /// </summary>
        public void StopPublishing()
        {
            _Publisher.StopPublishing();
        }
        #endregion Data Model Publiser Wrapper

        #region IDisposable Implementation

        /// <summary>
        /// The publisher is disposed only on the disposing path; on finalization just the flag is
        /// set.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (!_Disposed)
            {
                if (disposing)
                {
                    UnsubscribeFromPublisherPropertyChanged();

                    if (_Publisher != null)
                    {
                        _Publisher.Dispose();
                    }
                }

                _Disposed = true;
            }

            base.Dispose(disposing);
        }
        #endregion IDisposable Implementation
        #region Property Changed Events

        /// <summary>
        /// Any republished change marks the file dirty, so changes made by loading a model also set
        /// RequireSave.
        /// </summary>
        private void Publisher_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            RequireSave = true;
            // Resetting the saved time drives the unsaved marker in the bound title.
            ResetFileSavedAt(); // Prompts The "*" to appear on property data binding...
            RaisePropertyChanged(e.PropertyName);
        }
        #endregion Property Changed Events

        #region Property Changed Event Subscription

        private void SubscribeToPublisherPropertyChanged()
        {
            _Publisher.PropertyChanged += Publisher_PropertyChanged;
        }

        private void UnsubscribeFromPublisherPropertyChanged()
        {
            if (_Publisher != null)
            {
                _Publisher.PropertyChanged -= Publisher_PropertyChanged;
            }
        }
        #endregion Property Changed Event Subscription
    }
}
