/*
 * Attaches one process's name and group to the status events, so the process passes only values.
 * The status bar view model picks up status, error and elapsed time; step states go out as a
 * separate event without a name or group.
 */
using System;
using Belrador.Common.Infrastructure.UILogger.Events;
using Belrador.Common.Modules.ApplicationStatus.Events;
using Belrador.Common.Modules.Process;
using Belrador.Common.Modules.StepStatus.Enums;
using Belrador.Common.Modules.StepStatus.Events;
using Prism.Events;

namespace Belrador.Common.Modules.Logging.Publishers
{
    /// <summary>
    /// Publishes a process's status, error, elapsed time and step states on the event aggregator,
    /// tagged with the process's name and group. Publishing with no aggregator does nothing.
    /// </summary>
    public class ProcessStatusPublisher : IProcessStatusPublisher
    {
        #region Private Fields

        private readonly IEventAggregator _EventAggregator;
        /// <summary>
        /// Sent as the property name of each process event; the group is passed too, but the event
        /// base drops it.
        /// </summary>
        private readonly string _Name;
        private readonly string _ProcessGroup;

        #endregion Private Fields

        #region Constructor

        public ProcessStatusPublisher(IEventAggregator eventAggregator, string name, string processGroup)
        {
            _EventAggregator = eventAggregator;
            _Name = name;
            _ProcessGroup = processGroup;
        }

        #endregion Constructor

        #region Public Methods

        public void PublishStatus(string status)
        {
            _EventAggregator?.GetEvent<ProcessStatusChangedEvent>().Publish(new ProcessStatusChangedEventArgs(status, _Name, _ProcessGroup));
        }

        public void PublishError(string error)
        {
            _EventAggregator?.GetEvent<ProcessErrorChangedEvent>().Publish(new ProcessErrorChangedEventArgs(error, _Name, _ProcessGroup));
        }

        /// <summary>
        /// An empty string is the clear signal, so the status bar's Error becomes empty.
        /// </summary>
        public void ClearError() => PublishError(string.Empty);

        public void PublishElapsed(TimeSpan elapsed)
        {
            _EventAggregator?.GetEvent<ProcessElapsedChangedEvent>().Publish(new ProcessElapsedChangedEventArgs(elapsed, _Name, _ProcessGroup));
        }

        /// <summary>
        /// Carries only the step id and state, not the process name, so subscribers tell steps
        /// apart by id alone.
        /// </summary>
        public void PublishStepState(string stepId, StepStatusTypes state)
        {
            _EventAggregator?.GetEvent<StepStateChangedEvent>().Publish(new StepStateChangedEventArgs(stepId, state));
        }

        /// <summary>
        /// Resets the three status bar values, so Elapsed shows 00:00:00; step states are left as
        /// they are.
        /// </summary>
        public void ClearAll()
        {
            PublishStatus(string.Empty);
            ClearError();
            PublishElapsed(TimeSpan.Zero);
        }

        #endregion Public Methods
    }
}
