using Prism.Events;

namespace Belrador.MVVM.Models.Base
{
    /// <summary>
    /// Base of controllers and models that publish or subscribe through the event aggregator but
    /// raise no property changes themselves.
    /// </summary>
    public abstract class EventAggregatorBase
    {
        #region Constructors
        protected EventAggregatorBase(IEventAggregator eventAggregator)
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
