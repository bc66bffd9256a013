using System;
using Prism.Events;
using Prism.Mvvm;

namespace Belrador.MVVM.Models.Base
{
    /// <summary>
    /// A bindable object that keeps the event aggregator it listens to.
    /// </summary>
    public abstract class SubBindableBase : BindableBase
    {
        #region Constructors
        protected SubBindableBase(IEventAggregator eventAggregator)
        {
            EventAggregator = eventAggregator;
        }
        #endregion Constructors

        #region Properties
        /// <summary>
        /// The aggregator given at construction; may be null.
        /// </summary>
        protected IEventAggregator EventAggregator { get; }
        #endregion Properties
    }

    /// <summary>
    /// A bindable object that receives one event, <typeparamref name="TEvent"/>, in
    /// <see cref="OnChangeCallBack"/>. It subscribes at most once, either in the constructor
    /// (isAutoSubscribe) or through <see cref="SubscribeToEventAggregator"/>, and unsubscribes on
    /// Dispose. Without an aggregator (design time) it never subscribes.
    /// </summary>
    public abstract class SubBindableBase<TEvent, TEventArgs> : BindableBase, IDisposable
        where TEvent : PubSubEvent<TEventArgs>, new()
    {
        #region Private Fields
        private readonly object _SubscriptionLock = new object();
        private SubscriptionToken _SubscriptionToken;
        private bool _Disposed;
        #endregion Private Fields

        #region Constructors
        protected SubBindableBase(IEventAggregator eventAggregator, bool isAutoSubscribe)
        {
            EventAggregator = eventAggregator;

            if (isAutoSubscribe)
            {
                SubscribeToEventAggregator();
            }
        }
        #endregion Constructors

        #region Properties
        /// <summary>
        /// The aggregator given at construction; null at design time.
        /// </summary>
        protected IEventAggregator EventAggregator { get; }
        #endregion Properties

        #region Methods
        /// <summary>
        /// Receives each published <typeparamref name="TEvent"/> payload, on the thread chosen at
        /// subscription.
        /// </summary>
        protected abstract void OnChangeCallBack(TEventArgs e);

        /// <summary>
        /// Subscribes <see cref="OnChangeCallBack"/> to <typeparamref name="TEvent"/>. A second call
        /// while subscribed does nothing, so the first thread option stays in force.
        /// </summary>
        protected void SubscribeToEventAggregator(ThreadOption threadOption = ThreadOption.PublisherThread)
        {
            if (EventAggregator == null)
            {
                return;
            }

            lock (_SubscriptionLock)
            {
                if (_SubscriptionToken != null || _Disposed)
                {
                    return;
                }

                _SubscriptionToken = EventAggregator.GetEvent<TEvent>().Subscribe(OnChangeCallBack, threadOption);
            }
        }

        /// <summary>
        /// Removes the subscription, if there is one.
        /// </summary>
        protected void UnsubscribeFromEventAggregator()
        {
            lock (_SubscriptionLock)
            {
                if (_SubscriptionToken == null)
                {
                    return;
                }

                EventAggregator.GetEvent<TEvent>().Unsubscribe(_SubscriptionToken);
                _SubscriptionToken = null;
            }
        }
        #endregion Methods

        #region IDisposable Implementation
        /// <summary>
        /// Unsubscribes before the virtual call, so the subscription is removed even when an
        /// override does not reach this base's <see cref="Dispose(bool)"/>.
        /// </summary>
        public void Dispose()
        {
            UnsubscribeFromEventAggregator();
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            if (_Disposed)
            {
                return;
            }

            if (disposing)
            {
                UnsubscribeFromEventAggregator();
            }

            _Disposed = true;
        }
        #endregion IDisposable Implementation
    }
}
