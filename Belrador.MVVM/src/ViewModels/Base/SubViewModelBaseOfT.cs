using System.ComponentModel;
using Belrador.MVVM.Models.Base;
using Prism.Events;

namespace Belrador.MVVM.ViewModels.Base
{
    /// <summary>
    /// A view model fed by one event, <typeparamref name="TEvent"/>. Design-time constructors pass
    /// a null aggregator, so nothing is subscribed.
    /// </summary>
    public abstract class SubViewModelBase<TEvent, TEventArgs> : SubBindableBase<TEvent, TEventArgs>
        where TEvent : PubSubEvent<TEventArgs>, new()
    {
        #region Constructors
        protected SubViewModelBase(IEventAggregator eventAggregator, bool isAutoSubscribe) : base(eventAggregator, isAutoSubscribe)
        {
            // Same check as the non-generic SubViewModelBase.
            IsDesignTime = DesignerProperties.GetIsInDesignMode(new System.Windows.DependencyObject());
        }
        #endregion Constructors

        #region Properties
        /// <summary>
        /// True when the view model is created by the designer.
        /// </summary>
        public bool IsDesignTime { get; }
        #endregion Properties

        #region Methods
        /// <summary>
        /// Same as <see cref="SubBindableBase{TEvent, TEventArgs}.SubscribeToEventAggregator"/>;
        /// does nothing when already subscribed.
        /// </summary>
        protected void SubscribeToEvents() => SubscribeToEventAggregator();

        /// <summary>
        /// Same as <see cref="SubBindableBase{TEvent, TEventArgs}.UnsubscribeFromEventAggregator"/>.
        /// </summary>
        protected void UnsubscribeFromEvents() => UnsubscribeFromEventAggregator();
        #endregion Methods
    }
}
