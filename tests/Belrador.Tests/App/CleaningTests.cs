/*
 * Drives cleaning code against an instrument built in test mode, with one event aggregator shared
 * by the instrument, the core, the status publisher and the process. The constructor builds the
 * instrument, changes the autostart setting and then builds the core from it. One test runs the
 * rough pump step on its own and moves the psia reading around its target. The other starts the
 * whole process with a bad method and checks the published status text and the valve.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Belrador.Common.Globalization.Dictionaries;
using Belrador.Common.Infrastructure.UILogger.Events;
using Belrador.Common.Modules.Logging.Publishers;
using Prism.Events;
using TalreBex.Infrastructure.Constants;
using TalreBex.Infrastructure.Directories;
using TalreBex.Infrastructure.Enums;
using TalreBex.Models.Core;
using TalreBex.Models.Instruments;
using TalreBex.Modules.Cleaning.Process;
using TalreBex.Modules.Cleaning.Process.Parameters;
using TalreBex.Modules.Methods.Models;
using TalreBex.Modules.Methods.ViewModels;
using TalreBex.ViewModels.Steps;
using Xunit;

namespace Belrador.Tests.App
{
    /// <summary>
    /// Cleaning as the program runs it: its steps and the process on the core, with the board in
    /// test mode and the psia reading set through the sensor's calibration.
    /// </summary>
    [Collection("App")]
    public class CleaningTests
    {
        private readonly EventAggregator _EventAggregator = new EventAggregator();
        private readonly Instrument _Instrument;
        private readonly Core _Core;

        public CleaningTests()
        {
            // The autostart setting is changed on the returned parameters before the core is built
            // from them.
            _Instrument = AppStartup.BuildInstrument(_EventAggregator, out var startupParameters);
            // AlwaysOn/AlwaysOff would execute the high vacuum command, which cannot run here.
            startupParameters.Configuration.AutostartStatus = Autostart.NoChange;
            _Core = new Core(_EventAggregator, _Instrument, startupParameters);
        }

        [Fact]
        public void RoughPump_OpensItsValve_AndEndsOnceThePressureIsUnderTarget()
        {
            var method = new MethodModel();
            method.SetDefaultValues();
            // The target is 1 psia. SetPsia(14.7) writes zero -1204, which reads back as about
            // 14.697 psia, above the target. SetPsia(0.5) writes -41, which reads back as about
            // 0.5005 psia, under it.
            method.RoughPumpPressure = 1;
            var parameters = new CleaningParameters(_Core.ConfigurationViewModel.ShallowCloneOfUnderLyingModel(),
                new ProcessStatusPublisher(_EventAggregator, nameof(CleaningProcess), "Default"), method);
            AppStartup.SetPsia(_Instrument, 14.7);
            // The reading comes through the board's timer, so the test polls for it instead of
            // checking at once.
            Assert.True(AppStartup.WaitFor(() => _Instrument.PressureSensors.PsiaSensor.Value > 14));

            var step = new S02_RoughPump(_Core, parameters);
            // The step blocks until the pressure drops, so it runs on the thread pool while this
            // thread changes the reading.
            var run = Task.Run(() => step.Run());

            Assert.True(AppStartup.WaitFor(() => _Instrument.Valves.RoughPump));
            // While psia stays above the target, the step must still be waiting with its valve
            // open.
            Assert.False(run.IsCompleted);
            AppStartup.SetPsia(_Instrument, 0.5);
            Assert.True(run.Wait(5000));
            Assert.True(run.Result);
            Assert.True(_Instrument.PressureSensors.PsiaSensor.Value <= 1);
        }

        /// <summary>
        /// A missing method or one that was never loaded or saved has no file name; a new method
        /// has no cycles.
        /// </summary>
        [Theory]
        [InlineData(null, 304)]
        [InlineData(false, 304)]
        [InlineData(true, 305)]
        public void Process_RefusesAMethodWithoutFileOrCycles(bool? hasFile, int error)
        {
            // With null there is no method at all. With false a new view model was never saved, so
            // it has no file name (304). With true it is saved but has no cycles (305).
            var method = hasFile == null ? null : new MethodViewModel();
            if (hasFile == true)
            {
                Assert.True(method.SaveToPath(Paths.Current.Methods + "NoCycles." + FileExtensions.METHOD));
            }
            var process = new CleaningProcess(_EventAggregator, _Core, method);
            var statuses = new List<string>();
            // Subscribing before the start catches every status. The default subscription runs the
            // handler on the publisher's thread, so the list is filled by the time StartExecute
            // returns.
            _EventAggregator.GetEvent<ProcessStatusChangedEvent>().Subscribe(e => statuses.Add(e.Value));

            process.StartExecute(null);

            Assert.Contains(ErrorDictionary.GetErrorMessage(error), statuses);
            // No "Rough Pump" status means the process refused before its first step.
            Assert.DoesNotContain(statuses, status => status.StartsWith("Rough Pump"));
            Assert.False(_Instrument.Valves.RoughPump);
        }
    }
}
