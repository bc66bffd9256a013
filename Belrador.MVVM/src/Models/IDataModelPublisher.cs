using Prism.Events;

namespace Belrador.MVVM.Models
{
    /// <summary>
    /// Publishes the property changes of a data model through the event aggregator and re-raises
    /// them as its own PropertyChanged.
    /// </summary>
    public interface IDataModelPublisher<TModel>
    {
        /// <summary>
        /// Sets the aggregator the changes are published through.
        /// </summary>
        void SetEventAggregator(IEventAggregator eventAggregator);

        /// <summary>
        /// Starts publishing the changes of the model.
        /// </summary>
        void StartPublishing(TModel dataModel);

        /// <summary>
        /// Stops publishing the changes of the current model.
        /// </summary>
        void StopPublishing();

        /// <summary>
        /// Publishes every property of the current model.
        /// </summary>
        void RepublishAll();

        /// <summary>
        /// Turns on re-raising of the model's PropertyChanged.
        /// </summary>
        void EnableOnPropertyChangedRebroadcast();

        /// <summary>
        /// Turns off re-raising of the model's PropertyChanged.
        /// </summary>
        void DisableOnPropertyChangedRebroadcast();
    }
}
