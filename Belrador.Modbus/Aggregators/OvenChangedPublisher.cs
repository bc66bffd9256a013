using Belrador.Modbus.Controllers.OvenController;
using Belrador.Modbus.Events;
using Prism.Events;

namespace Belrador.Modbus.Aggregators
{
    /// <summary>
    /// Publishes the values of one oven controller as <see cref="OvenChangedEvent"/>s on the event
    /// aggregator it was given; without an aggregator nothing is published.
    /// </summary>
    public sealed class OvenChangedPublisher
    {
        #region Fields
        private readonly IEventAggregator _EventAggregator;
        private readonly OvenController _Sender;
        #endregion

        #region Constructor
        /// <summary>
        /// Constructs a new instance of the <see cref="OvenChangedPublisher"/> class.
        /// </summary>
        /// <param name="eventAggregator">The aggregator to publish on; may be null.</param>
        /// <param name="sender">The controller whose values are published.</param>
        internal OvenChangedPublisher(IEventAggregator eventAggregator, OvenController sender)
        {
            _EventAggregator = eventAggregator;
            _Sender = sender;
        }
        #endregion

        #region Methods
        /// <summary>
        /// Publishes a new value of the named property, tagged with the controller's oven id.
        /// </summary>
        internal void Publish(string propertyName, double value)
        {
            _EventAggregator?.GetEvent<OvenChangedEvent>().Publish(new OvenChangedEventArgs(_Sender.Id, value, propertyName, _Sender));
        }
        #endregion
    }
}
