using Prism.Events;
using Prism.Mvvm;

namespace Belrador.MVVM.Models.Base
{
    /// <summary>
    /// A bindable model that publishes through the event aggregator. It names no WPF type, so
    /// models built on it run without a window.
    /// </summary>
    public abstract class EventAggregatorBindableBase : BindableBase
    {
        #region Constructors
        protected EventAggregatorBindableBase(IEventAggregator eventAggregator)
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
}
