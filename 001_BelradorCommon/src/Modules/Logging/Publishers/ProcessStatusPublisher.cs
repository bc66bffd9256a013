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

        #endregion Private Fields

        #region Constructor

        public ProcessStatusPublisher(IEventAggregator eventAggregator, string name, string processGroup)
        {
            _EventAggregator = eventAggregator;
            Name = name;
            ProcessGroup = processGroup;
        }

        #endregion Constructor

        #region Properties

        public string Name { get; }

        public string ProcessGroup { get; }

        #endregion Properties

        #region Public Methods

        public void PublishStatus(string status)
        {
            _EventAggregator?.GetEvent<ProcessStatusChangedEvent>().Publish(new ProcessStatusChangedEventArgs(status, Name, ProcessGroup));
        }

        public void PublishError(string error)
        {
            _EventAggregator?.GetEvent<ProcessErrorChangedEvent>().Publish(new ProcessErrorChangedEventArgs(error, Name, ProcessGroup));
        }

        public void ClearError() => PublishError(string.Empty);

        public void PublishElapsed(TimeSpan elapsed)
        {
            _EventAggregator?.GetEvent<ProcessElapsedChangedEvent>().Publish(new ProcessElapsedChangedEventArgs(elapsed, Name, ProcessGroup));
        }

        public void PublishStepState(string stepId, StepStatusTypes state)
        {
            _EventAggregator?.GetEvent<StepStateChangedEvent>().Publish(new StepStateChangedEventArgs(stepId, state));
        }

        public void ClearAll()
        {
            PublishStatus(string.Empty);
            ClearError();
            PublishElapsed(TimeSpan.Zero);
        }

        #endregion Public Methods
    }
}
