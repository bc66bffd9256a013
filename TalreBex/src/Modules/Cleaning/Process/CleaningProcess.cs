/*
 * Runs a cleaning method as a sequence of steps. PerformProcess first checks that a method is
 * loaded with at least one cycle and that the instrument is communicating. It then runs every
 * unheated cycle (rough pump, high vacuum, optional diluent), followed by every heated cycle,
 * which adds an oven preheat first. After the cycles it evacuates to a ready state, can beep, and
 * waits for the user. OnProcessStart and OnProcessEnd frame the run by publishing the busy state,
 * and the end also returns the instrument to idle and the step display to step 0.
 */
using Belrador.Common.Globalization.Dictionaries;
using Belrador.Common.Modules.ApplicationStatus.Events;
using Belrador.Common.Modules.Process;
using Belrador.Common.Modules.StepStatus.Events;
using Belrador.Common.Modules.Timers;
using TalreBex.Infrastructure.Events;
using TalreBex.Models.Core;
using TalreBex.ViewModels.Steps;
using TalreBex.Modules.Cleaning.Process.Parameters;
using TalreBex.Modules.Methods.ViewModels;
using Prism.Events;
using System.Media;

namespace TalreBex.Modules.Cleaning.Process
{
    internal sealed class CleaningProcess : ProcessBase
    {
        #region Private and Protected Fields
        
        private readonly Core _Core;
        private readonly MethodViewModel _ViewModel;
        
        #endregion

        #region Error Message References

        /// <summary>
        /// These numbers are keys looked up in ErrorDictionary to get the text set as status.
        /// </summary>
        private const int ERROR_REQUIRE_AT_LEAST_ONE_CYCLE = 305;
        private const int ERROR_UNABLE_TO_LOAD_METHOD = 304;
        private const int MESSAGE_HIGH_VAC_NOT_READY = 301;

        #endregion

        #region Constructor

        internal CleaningProcess(IEventAggregator eventAggregator, Core core, MethodViewModel viewModel)
            : base(eventAggregator, overallProcessWatch: true)
        {
            _Core = core;
            _ViewModel = viewModel;
        }

        #endregion
        
        #region Public and Protected Methods
        
        protected override void OnProcessEnd()
        {
            // Outputs are switched off before busy is cleared. Step "0" matches the Idle item
            // built by CleaningStepItemFactory.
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

        #region Private Methods

        /// <summary>
        /// Checks run in order and stop at the first failure. The null check must come first
        /// because IsMethodZeroCycles reads _ViewModel without testing it.
        /// </summary>
        private bool IsMethodValid()
        {
            if (IsMethodNullOrFileNameEmpty()) { return false; }

            if (IsMethodZeroCycles()) { return false; }

            return true;
        }

        private bool IsMethodNullOrFileNameEmpty()
        {
            if (_ViewModel == null || string.IsNullOrWhiteSpace(_ViewModel.FileName))
            {
                SetStatus(ErrorDictionary.GetErrorMessage(ERROR_UNABLE_TO_LOAD_METHOD));
                return true;
            }
            return false;
        }

        private bool IsMethodZeroCycles()
        {
            // The sum must be positive. For example, 0 heated and 0 unheated cycles fails, while 2
            // heated and 0 unheated passes.
            if (_ViewModel.HeatedCycles + _ViewModel.UnheatedCycles <= 0)
            {
                SetStatus(ErrorDictionary.GetErrorMessage(ERROR_REQUIRE_AT_LEAST_ONE_CYCLE));
                return true;
            }
            return false;
        }

        /// <summary>
        /// Shows the running count against the total; with 2 unheated and 3 heated cycles, the
        /// fourth cycle reads "4 of 5".
        /// </summary>
        private void RaiseCycleCount(int cycles) => EventAggregator?.GetEvent<CycleChangedEvent>().Publish(new CycleChangedEventArgs($"{cycles} of {_ViewModel.UnheatedCycles + _ViewModel.HeatedCycles}"));


        #endregion Private Methods

        #region Inherited Methods

        protected override bool PerformProcess(object obj)
        {
            var aborted = false;
            // cycles counts across both loops, starting at 1, so heated cycles continue numbering
            // after the unheated ones.
            var cycles = 1;
            SetStatus("Starting Cleaning Cycle");

            if (!IsMethodValid()) { aborted = true; }
            // Both checks always run, so the communication status is set after any method error
            // status.
            if (!_Core.IsCommunicating) { SetStatus("Instrument is not communicating"); aborted = true; }
            // Parameters are built even on an aborted run, because the sound check below reads
            // them; with no method view model their method is null and only read when not aborted.
            var parameters = CreateParameters();
            if (!aborted)
            {
                // Cleaning without heat - Begin

                parameters.IsHeatedCycle = false;

                // Each step is guarded by !aborted, so every step after the first failure is
                // skipped. The loop still finishes its iterations, doing nothing but advancing
                // cycles.
                for (int i = 0; i < parameters.Method.UnheatedCycles; i++)
                {
                    if (!aborted) { RaiseCycleCount(cycles); }

                    if (!aborted && !PerformWork(new S02_RoughPump(_Core, parameters))) { aborted = true; }

                    if (!aborted && !PerformWork(new S03_HighVac(_Core, parameters))) { aborted = true; }

                    // Diluent runs only with a positive DiluentPressure; a zero or negative value
                    // skips it.
                    if (!aborted && parameters.Method.DiluentPressure > 0)
                    {
                        if (!PerformWork(new S04_Diluent(_Core, parameters))) { aborted = true; }
                    }
                    cycles++;
                }

                //Cleaning without heat - End
                //Cleaning with heat - Begin

                parameters.IsHeatedCycle = true;

                for (int i = 0; i < parameters.Method.HeatedCycles; i++)
                {
                    if (!aborted) { RaiseCycleCount(cycles); }

                    // Heated cycles differ from unheated ones only by this preheat step, which
                    // comes before pumping.
                    if (!aborted && !PerformWork(new S01_OvenPreheat(_Core, parameters))) { aborted = true; }

                    if (!aborted && !PerformWork(new S02_RoughPump(_Core, parameters))) { aborted = true; }

                    if (!aborted && !PerformWork(new S03_HighVac(_Core, parameters))) { aborted = true; }

                    if (!aborted && parameters.Method.DiluentPressure > 0)
                    {
                        if (!PerformWork(new S04_Diluent(_Core, parameters))) { aborted = true; }
                    }
                    cycles++;
                }
            }

            // Cleaning with heat End


            //Vacuum down to ready state
            if (!aborted && !PerformWork(new S12_FinalRoughPump(_Core, parameters))) { aborted = true; }
            // Both final evacuation steps run only when no earlier check or step aborted.
            if (!aborted && !PerformWork(new S13_FinalHighVac(_Core, parameters))) { aborted = true; }

            // The beep plays whether or not the run aborted, and always before the wait-for-user
            // step.
            if (parameters.Configuration.IsPlayNotificationSoundEnabled)
            {
                SystemSounds.Beep.Play();
            }

            //Wait for abort
            if (!aborted && !PerformWork(new S14_WaitForAbort(_Core, parameters))) { aborted = true; }
            // Returns true when any check or step failed, and false when every step through the
            // final wait completed.
            return aborted;
        }

        private CleaningParameters CreateParameters()
        {
            // The configuration and method models are taken from the view models through their
            // clone methods when the run starts. The method is null when no method view model is
            // set. The two high vacuum cycling targets are read from the configuration view model.
            return new CleaningParameters(_Core.ConfigurationViewModel.ShallowCloneOfUnderLyingModel(),
                                          ProcessStatusPublisher,
                                          _ViewModel?.ShallowCloneOfUnderLyingModel())
            {
                CycleHighVacOffTargetMtorr = _Core.ConfigurationViewModel.HighVacOffMTorr,
                CycleHighVacOnTargetMtorr = _Core.ConfigurationViewModel.HighVacOnMTorr,
            };
        }

        #endregion Inherited Methods

        
    }
}
