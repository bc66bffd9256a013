using Belrador.Common.Infrastructure.UILogger.Events;
using Belrador.Common.Globalization.Dictionaries;
using Belrador.SL2.Controllers;
using Belrador.SLX.Events;
using Prism.Events;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using TalreBex.Infrastructure.Enums;
using TalreBex.Models.Core;
using TalreBex.Models.Instruments;
using TalreBex.Models.Instruments.E3100;
using TalreBex.Modules.Configuration.ViewModels;
using TalreBex.Modules.LeakCheck.Process;
using TalreBex.Modules.LeakCheck.ViewModels;
using TalreBex.Modules.Override.Models;
using TalreBex.Startup;
using Xunit;

namespace Belrador.Tests.Processes
{
    /// <summary>
    /// The high vacuum and leak check processes as the program runs them: the instrument and core
    /// built like start-up builds them, on the board in the program's test mode. Readings are set
    /// through the sensors' calibration (gain 0, so a reading is -zero counts). The processes run
    /// through ProcessBase's own start action, never through a command.
    /// </summary>
    public class ProcessTests : IDisposable
    {
        private readonly string _Folder = Path.Combine(Path.GetTempPath(), "BelradorProcesses_" + Guid.NewGuid().ToString("N")) + Path.DirectorySeparatorChar;
        private readonly string _PreviousDirectory = Directory.GetCurrentDirectory();
        private readonly EventAggregator _Aggregator = new EventAggregator();
        private readonly List<string> _Statuses = new List<string>();
        private readonly List<string> _Errors = new List<string>();
        private readonly List<string> _Outputs = new List<string>();
        private readonly Instrument _Instrument;
        private readonly Core _Core;

        public ProcessTests()
        {
            // The program's default files use C:\ paths, which on this system are plain names in
            // the current folder, so the current folder is a temp folder for the test.
            Directory.CreateDirectory(_Folder);
            Directory.SetCurrentDirectory(_Folder);

            var overrideModel = new OverrideModel();
            overrideModel.SetDefaultValues();
            var configuration = new ConfigurationViewModel { AutostartStatus = Autostart.NoChange };
            var parameters = new E3100StartupParameters
            {
                E3100Comports = new E3100Comports(0, null, overrideModel),
                OvenControllers = new OvenControllers(overrideModel),
                Configuration = configuration,
                E3100Configuration = E3100Configuration.E3100D,
                IsTestMode = true,
                E3100ControllerParameters = new UnicardControllerParameters
                {
                    IsTestMode = true,
                    BoardNumber = 12,
                    Comport = 0,
                    EventAggregator = _Aggregator,
                    CalibrationDirectory = _Folder,
                    SettingsDirectory = _Folder,
                    LogDirectory = _Folder,
                    Map = new E3100Map()
                }
            };

            _Aggregator.GetEvent<ProcessStatusChangedEvent>().Subscribe(e => { lock (_Statuses) { _Statuses.Add(e.Value); } });
            _Aggregator.GetEvent<ProcessErrorChangedEvent>().Subscribe(e => { lock (_Errors) { _Errors.Add(e.Value); } });
            _Aggregator.GetEvent<GCOutEvent>().Subscribe(e => { lock (_Outputs) { _Outputs.Add($"{e.PropertyName}={e.Value}"); } });
            _Aggregator.GetEvent<LEDEvent>().Subscribe(e => { lock (_Outputs) { _Outputs.Add($"{e.PropertyName}={e.Value}"); } });

            _Instrument = new Instrument(parameters);
            _Core = new Core(_Aggregator, _Instrument, parameters);
        }

        public void Dispose()
        {
            _Core.Dispose();
            Directory.SetCurrentDirectory(_PreviousDirectory);
            try { Directory.Delete(_Folder, true); } catch (IOException) { }
        }

        /// <summary>
        /// Sets a pressure reading to a count through the sensor's calibration and waits until the
        /// board has read it.
        /// </summary>
        private void SetReading(Belrador.SL2.Models.Base.ICalibration<double> sensor, int counts, double expected)
        {
            sensor.Gain.Setpoint = 0;
            sensor.Gain.ApplySetpoint();
            sensor.Zero.Setpoint = -counts;
            sensor.Zero.ApplySetpoint();
            var deadline = DateTime.UtcNow.AddSeconds(10);
            while (Math.Abs(sensor.Value - expected) > 0.01 && DateTime.UtcNow < deadline) { Thread.Sleep(50); }
            Assert.Equal(expected, sensor.Value, 2);
        }

        private LeakCheckViewModel LeakCheckFile()
        {
            var viewModel = new LeakCheckViewModel();
            viewModel.LoadNewFileDefaults();
            viewModel.RoughPumpTarget = 1;
            viewModel.HighVacTarget = 100;
            return viewModel;
        }

        [Fact]
        public void HiVacOn_AbovePsiaLimit_IsRefusedWithItsMessage()
        {
            // 100 counts of a 50 psia range: 1.2207 psia, above the 1 psia start-up limit.
            SetReading(_Instrument.PressureSensors.PsiaSensor, 100, 1.2207);

            _Core._HiVacOnOffProcess.StartExecute(1);

            Assert.Contains(MessageDictionary.GetMessageWithProvidedParameters(305, 1d), _Statuses);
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
            SetReading(_Instrument.PressureSensors.PsiaSensor, 0, 0);
            // 0 counts on the mTorr sensor read 2.5 mTorr, below the 100 mTorr target.
            SetReading(_Instrument.PressureSensors.MTorrSensor, 0, 2.5);

            new LeakCheckProcess(_Aggregator, _Core, LeakCheckFile()).StartExecute(null);

            Assert.Contains(MessageDictionary.GetMessageWithProvidedParameters(310, 100d), _Statuses);
            Assert.DoesNotContain(_Errors, e => e.Length > 0);
            Assert.Contains("IsLeakCheckLightOn=True", _Outputs);
            Assert.False(_Instrument.LEDs.IsLeakCheckLightOn);
        }

        [Fact]
        public void LeakCheck_PressureStayingHigh_FailsAsPortOpen()
        {
            // 1147 counts: 14.0015 psia, above the 10 psia port-open threshold; the drop is judged
            // after a whole minute.
            SetReading(_Instrument.PressureSensors.PsiaSensor, 1147, 14.0015);

            new LeakCheckProcess(_Aggregator, _Core, LeakCheckFile()).StartExecute(null);

            var message = MessageDictionary.GetMessage(312);
            Assert.Contains(message, _Statuses);
            Assert.Contains(_Errors, e => e.EndsWith(message));
            Assert.False(_Instrument.Valves.RoughPump);
        }
    
        [Fact]
        public void SafetyMonitor_HighVacValveOpenAbovePsiaCutoff_Trips()
        {
            SetReading(_Instrument.PressureSensors.PsiaSensor, 1147, 14.0015);

            _Instrument.Valves.HighVacuumPump = true;

            var error = ErrorDictionary.GetErrorMessage(303);
            var deadline = DateTime.UtcNow.AddSeconds(10);
            while (!_Errors.Contains(error) && DateTime.UtcNow < deadline) { Thread.Sleep(100); }
            Assert.Contains(error, _Errors);
            Assert.False(_Instrument.Valves.HighVacuumPump);
            Assert.Contains("GCStartB=True", _Outputs);
        }
    }
}
