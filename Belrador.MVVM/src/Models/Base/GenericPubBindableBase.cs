using System;
using Belrador.MVVM.Events;
using Prism.Events;
using Prism.Mvvm;

namespace Belrador.MVVM.Models.Base
{
    /// <summary>
    /// A bindable model that publishes its changes as <typeparamref name="TEvent"/>. Without an
    /// aggregator nothing is published. <typeparamref name="TValue"/> only ties the payload type
    /// to the value type; derived classes declare the value themselves.
    /// </summary>
    public abstract class GenericPubBindableBase<TEvent, TEventArgs, TValue> : BindableBase, IDisposable
        where TEvent : PubSubEvent<TEventArgs>, new()
        where TEventArgs : GenericChangedEventArgs<TValue>, new()
    {
        #region Constructors
        protected GenericPubBindableBase()
        {
        }

        protected GenericPubBindableBase(IEventAggregator eventAggregator)
        {
            EventAggregator = eventAggregator;
        }
        #endregion Constructors

        #region Properties
        /// <summary>
        /// The aggregator given at construction; null for the parameterless form.
        /// </summary>
        protected IEventAggregator EventAggregator { get; }
        #endregion Properties

        #region Methods
        /// <summary>
        /// Publishes the payload on the caller's thread.
        /// </summary>
        protected void RaiseEvent(TEventArgs e)
        {
            EventAggregator?.GetEvent<TEvent>().Publish(e);
        }
        #endregion Methods

        #region IDisposable Implementation
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// This base holds nothing to release; derived classes detach their handlers here.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
        }
        #endregion IDisposable Implementation
    }
}
