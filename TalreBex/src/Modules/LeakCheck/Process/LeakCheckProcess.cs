using Belrador.Common.Globalization.Dictionaries;
using Belrador.Common.Modules.ApplicationStatus.Events;
using Belrador.Common.Modules.Process;
using Belrador.Common.Modules.StepStatus.Events;
using TalreBex.Models.Core;
using TalreBex.Modules.LeakCheck.Process.Parameters;
using TalreBex.Modules.LeakCheck.Process.Steps;
using TalreBex.Modules.LeakCheck.ViewModels;
using Prism.Events;

namespace TalreBex.Modules.LeakCheck.Process
{
    /// <summary>
    /// Runs the leak check file: rough pump to its psia target, then high vacuum to its mTorr
    /// target, which passes. The leak check light is on while it runs, and the hardware returns to
    /// idle in OnProcessEnd.
    /// </summary>
    internal sealed class LeakCheckProcess : ProcessBase
    {
        #region Private and Protected Fields

        private readonly Core _Core;
        private readonly LeakCheckViewModel _ViewModel;

        #endregion

        #region Error Message References

        private const int ERROR_UNABLE_TO_LOAD_METHOD = 304;

        #endregion

        #region Constructor

        internal LeakCheckProcess(IEventAggregator eventAggregator, Core core, LeakCheckViewModel viewModel)
            : base(eventAggregator, overallProcessWatch: true)
        {
            _Core = core;
            _ViewModel = viewModel;
        }

        #endregion

        #region Public and Protected Methods

        /// <summary>
        /// Idle setpoints turn off all valves, LEDs, ovens and fans, the leak check light included.
        /// </summary>
        protected override void OnProcessEnd()
        {
            _Core.SetIdleSetpoints();
            EventAggregator?.GetEvent<StepChangedEvent>().Publish(new StepChangedEventArgs("0"));
            EventAggregator?.GetEvent<IsBusyChangedEvent>().Publish(new IsBusyChangedEventArgs(false, Name, ProcessGroup));
        }

        protected override void OnProcessStart()
        {
            ClearAll();
            EventAggregator?.GetEvent<IsBusyChangedEvent>().Publish(new IsBusyChangedEventArgs(true, Name, ProcessGroup));
        }

        #endregion Public and Protected Methods

        #region Inherited Methods

        /// <summary>
        /// The result is true when aborted. The high vacuum step runs only after the rough pump
        /// target is reached.
        /// </summary>
        protected override bool PerformProcess(object obj)
        {
            SetStatus("Starting Leak Check");

            if (_ViewModel == null || string.IsNullOrWhiteSpace(_ViewModel.FileName))
            {
                SetStatus(ErrorDictionary.GetErrorMessage(ERROR_UNABLE_TO_LOAD_METHOD));
                return true;
            }
            if (!_Core.IsCommunicating) { SetStatus("Instrument is not communicating"); return true; }

            var parameters = CreateParameters();
            if (!PerformWork(new S01_LeakCheckRoughPump(_Core, parameters))) { return true; }

            return !PerformWork(new S02_LeakCheckHighVac(_Core, parameters));
        }

        /// <summary>
        /// The configuration and the leak check file are passed as shallow clones, so the run uses
        /// a snapshot taken at start.
        /// </summary>
        private LeakCheckParameters CreateParameters()
        {
            return new LeakCheckParameters(_Core.ConfigurationViewModel.ShallowCloneOfUnderLyingModel(),
                                           ProcessStatusPublisher,
                                           _ViewModel.ShallowCloneOfUnderLyingModel());
        }

        #endregion Inherited Methods
    }
}
