using System;
using Belrador.Common.Modules.Logging.Publishers;
using Belrador.Common.Modules.StepStatus.Enums;
using Belrador.Common.Modules.StepStatus.Events;
using Belrador.Common.Modules.Timers;
using Belrador.Common.Utils;
using Belrador.MVVM.Commands;
using Belrador.MVVM.Models.Base;
using Prism.Events;

namespace Belrador.Common.Modules.Process
{
    /// <summary>
    /// A process run by its <see cref="StartCommand"/>: <see cref="OnProcessStart"/>,
    /// <see cref="PerformProcess"/> with the command parameter, then <see cref="OnProcessEnd"/>.
    /// The process runs its steps one after the other through <see cref="PerformWork"/>;
    /// <see cref="SkipCommand"/> ends the current step, <see cref="StopCommand"/> aborts the run.
    /// Not a view model: it names no WPF type, so processes can be built without a window.
    /// </summary>
    public abstract class ProcessBase : EventAggregatorBindableBase
    {
        #region Private Fields

        private readonly BelradorStopwatch _OverallProcessWatch;
        private volatile TimerBase _CurrentWork;
        private volatile bool _IsAborted;

        #endregion Private Fields

        #region Constructor

        /// <param name="eventAggregator">The aggregator that events are published on.</param>
        /// <param name="overallProcessWatch">When true the whole run is timed, and its total time is
        /// published as the process's elapsed time when the run ends.</param>
        protected ProcessBase(IEventAggregator eventAggregator, bool overallProcessWatch = false)
            : base(eventAggregator)
        {
            Name = GetType().Name;
            ProcessGroup = "Default";
            ProcessStatusPublisher = new ProcessStatusPublisher(eventAggregator, Name, ProcessGroup);
            _OverallProcessWatch = overallProcessWatch ? new BelradorStopwatch() : null;

            StartCommand = new BelradorCommand(StartExecute);
            SkipCommand = new BelradorCommand(SkipExecute);
            StopCommand = new BelradorCommand(StopExecute);
        }

        #endregion Constructor

        #region Properties

        public BelradorCommand StartCommand { get; }

        public BelradorCommand SkipCommand { get; }

        public BelradorCommand StopCommand { get; }

        /// <summary>
        /// The class name of the process.
        /// </summary>
        public string Name { get; }

        public string ProcessGroup { get; }

        /// <summary>
        /// Passed on to the steps, so they report under this process's name and group.
        /// </summary>
        protected IProcessStatusPublisher ProcessStatusPublisher { get; }

        #endregion Properties

        #region Command Actions

        /// <summary>
        /// The start command's action: runs the process on the caller's thread (the command's
        /// worker) and calls <see cref="OnProcessEnd"/> whatever the outcome.
        /// </summary>
        internal void StartExecute(object parameter)
        {
            _IsAborted = false;
            _OverallProcessWatch?.Restart();
            try
            {
                OnProcessStart();
                PerformProcess(parameter);
            }
            finally
            {
                if (_OverallProcessWatch != null)
                {
                    _OverallProcessWatch.Stop();
                    ProcessStatusPublisher.PublishElapsed(_OverallProcessWatch.Elapsed);
                }
                OnProcessEnd();
            }
        }

        /// <summary>
        /// Ends the current step as done; the process goes on with the next one.
        /// </summary>
        internal void SkipExecute(object parameter) => _CurrentWork?.End();

        /// <summary>
        /// Ends the current step and every later <see cref="PerformWork"/> fails, so the run
        /// aborts.
        /// </summary>
        internal void StopExecute(object parameter)
        {
            _IsAborted = true;
            _CurrentWork?.End();
        }

        #endregion Command Actions

        #region Protected Methods

        /// <summary>
        /// Runs the process; returns true when it was aborted.
        /// </summary>
        protected abstract bool PerformProcess(object obj);

        protected virtual void OnProcessStart() { }

        protected virtual void OnProcessEnd() { }

        /// <summary>
        /// Runs one step to its end, announcing it as the current step, and disposes it. Returns
        /// true when the step succeeded; false when it refused to start, errored, or the run was
        /// stopped.
        /// </summary>
        protected bool PerformWork(TimerBase work)
        {
            if (_IsAborted) { return false; }

            _CurrentWork = work;
            try
            {
                EventAggregator?.GetEvent<StepChangedEvent>().Publish(new StepChangedEventArgs(work.UniqueId));
                var succeeded = work.Run() && !_IsAborted;
                ProcessStatusPublisher.PublishStepState(work.UniqueId, work.IsErrored ? StepStatusTypes.Error : succeeded ? StepStatusTypes.Complete : StepStatusTypes.None);
                return succeeded;
            }
            finally
            {
                _CurrentWork = null;
                work.Dispose();
            }
        }

        protected void SetStatus(string status) => ProcessStatusPublisher.PublishStatus(status);

        /// <summary>
        /// Clears the status, error and elapsed time left by an earlier run.
        /// </summary>
        protected void ClearAll() => ProcessStatusPublisher.ClearAll();

        #endregion Protected Methods
    }
}
