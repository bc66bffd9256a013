using Belrador.Common.Globalization.Dictionaries;
using Belrador.Common.Infrastructure.UILogger.Events;
using Belrador.SLX.Events;
using Belrador.Tests.App;
using Prism.Events;
using System.Collections.Generic;
using System.Linq;
using TalreBex.Infrastructure.Enums;
using TalreBex.Models.Core;
using TalreBex.Models.Instruments;
using TalreBex.Modules.LeakCheck.Process;
using TalreBex.Modules.LeakCheck.ViewModels;
using TalreBex.Startup;
using Xunit;

namespace Belrador.Tests.Processes
{
    /// <summary>
    /// The high vacuum and leak check processes as the program runs them: start-up in the
    /// program's test mode, readings set through the sensors' calibration, and each process run
    /// through ProcessBase's own start action, never through a command.
    /// </summary>
    [Collection("App")]
    public class ProcessTests
    {
        private readonly EventAggregator _EventAggregator = new EventAggregator();
        private readonly List<string> _Statuses = new List<string>();
        private readonly List<string> _Errors = new List<string>();
        private readonly List<string> _Outputs = new List<string>();
        private readonly Instrument _Instrument;
        private readonly Core _Core;
        private readonly E3100StartupParameters _StartupParameters;

        /// <summary>
        /// No FTDI device is found here, so start-up resolves Autodetect to a 3100A; the tests take
        /// the detected device to be a 3100D unless they say otherwise.
        /// </summary>
        public ProcessTests()
        {
            _Instrument = AppStartup.BuildInstrument(_EventAggregator, out _StartupParameters);
            // AlwaysOn/AlwaysOff would execute the high vacuum command, which cannot run here.
            _StartupParameters.Configuration.AutostartStatus = Autostart.NoChange;
            _StartupParameters.E3100Configuration = E3100Configuration.E3100D;
            _Core = new Core(_EventAggregator, _Instrument, _StartupParameters);

            _EventAggregator.GetEvent<ProcessStatusChangedEvent>().Subscribe(e => { lock (_Statuses) { _Statuses.Add(e.Value); } });
            _EventAggregator.GetEvent<ProcessErrorChangedEvent>().Subscribe(e => { lock (_Errors) { _Errors.Add(e.Value); } });
            _EventAggregator.GetEvent<GCOutEvent>().Subscribe(e => { lock (_Outputs) { _Outputs.Add($"{e.PropertyName}={e.Value}"); } });
            _EventAggregator.GetEvent<LEDEvent>().Subscribe(e => { lock (_Outputs) { _Outputs.Add($"{e.PropertyName}={e.Value}"); } });
        }

        /// <summary>
        /// Sets the mTorr reading through the sensor's calibration: with gain 0 the board reads
        /// -zero counts, which the sensor turns into 5000 * counts / 4096 + 2.5 mTorr.
        /// </summary>
        private void SetMTorrCounts(int counts)
        {
            var sensor = _Instrument.PressureSensors.MTorrSensor;
            sensor.Gain.Setpoint = 0;
            sensor.Gain.ApplySetpoint();
            sensor.Zero.Setpoint = -counts;
            sensor.Zero.ApplySetpoint();
        }

        private static LeakCheckViewModel LeakCheckFile()
        {
            // A new file has its default values and a file name, as after NEW in the tab.
            var viewModel = new LeakCheckViewModel();
            viewModel.LoadNewFileDefaults();
            viewModel.RoughPumpTarget = 1;
            viewModel.HighVacTarget = 100;
            return viewModel;
        }

        /// <summary>
        /// The 3100A is refused whatever the pressure; a 3100D is refused above 1 psia.
        /// </summary>
        [Theory]
        [InlineData(E3100Configuration.E3100A, 0.5)]
        [InlineData(E3100Configuration.E3100D, 1.22)]
        public void HiVacOn_OnA3100A_OrAbovePsiaLimit_IsRefusedWithItsMessage(E3100Configuration detected, double psia)
        {
            _StartupParameters.E3100Configuration = detected;
            AppStartup.SetPsia(_Instrument, psia);
            Assert.True(AppStartup.WaitFor(() => System.Math.Abs(_Instrument.PressureSensors.PsiaSensor.Value - psia) < 0.01));

            _Core._HiVacOnOffProcess.StartExecute(1);

            var message = detected == E3100Configuration.E3100A ? MessageDictionary.GetMessage(302) : MessageDictionary.GetMessageWithProvidedParameters(305, 1d);
            Assert.Contains(message, _Statuses);
            Assert.DoesNotContain(_Outputs, l => l.StartsWith("GCStart"));
        }

        [Fact]
        public void HiVacOff_ClosesValve_SendsStopThenNeutral()
        {
            _Instrument.Valves.HighVacuumPump = true;

            _Core._HiVacOnOffProcess.StartExecute(0);

            Assert.False(_Instrument.Valves.HighVacuumPump);
            var lines = _Outputs.Where(l => l.StartsWith("GCStart")).ToList();
            Assert.Equal(new[] { "GCStartA=True", "GCStartB=True", "GCStartA=False" }, lines.Skip(lines.Count - 3));
            Assert.Equal("High Vac Stopped", _Statuses.Last());
        }

        [Fact]
        public void LeakCheck_ReachingTheVacuumTarget_Passes()
        {
            AppStartup.SetPsia(_Instrument, 0);
            // 0 counts read 2.5 mTorr, below the 100 mTorr target.
            SetMTorrCounts(0);
            Assert.True(AppStartup.WaitFor(() => _Instrument.PressureSensors.PsiaSensor.Value == 0 && _Instrument.PressureSensors.MTorrSensor.Value == 2.5));

            new LeakCheckProcess(_EventAggregator, _Core, LeakCheckFile()).StartExecute(null);

            Assert.Contains(MessageDictionary.GetMessageWithProvidedParameters(310, 100d), _Statuses);
            Assert.DoesNotContain(_Errors, e => e.Length > 0);
            Assert.Contains("IsLeakCheckLightOn=True", _Outputs);
            Assert.False(_Instrument.LEDs.IsLeakCheckLightOn);
        }

        /// <summary>
        /// The drop is judged over a whole minute, so this test takes a minute.
        /// </summary>
        [Fact]
        public void LeakCheck_PressureStayingHigh_FailsAsPortOpen()
        {
            AppStartup.SetPsia(_Instrument, 14);
            Assert.True(AppStartup.WaitFor(() => _Instrument.PressureSensors.PsiaSensor.Value > 13.9));

            new LeakCheckProcess(_EventAggregator, _Core, LeakCheckFile()).StartExecute(null);

            var message = MessageDictionary.GetMessage(312);
            Assert.Contains(message, _Statuses);
            Assert.Contains(_Errors, e => e.EndsWith(message));
            Assert.False(_Instrument.Valves.RoughPump);
        }

        [Fact]
        public void SafetyMonitor_HighVacValveOpenAbovePsiaCutoff_Trips()
        {
            AppStartup.SetPsia(_Instrument, 14);
            Assert.True(AppStartup.WaitFor(() => _Instrument.PressureSensors.PsiaSensor.Value > 13.9));

            _Instrument.Valves.HighVacuumPump = true;

            var error = ErrorDictionary.GetErrorMessage(303);
            Assert.True(AppStartup.WaitFor(() => _Errors.Contains(error), 10000));
            Assert.False(_Instrument.Valves.HighVacuumPump);
            Assert.Contains("GCStartB=True", _Outputs);
        }
    }
}
