/*
 * Runs the SL2 Unicard stack end to end, mostly in test mode. It covers canned-reply reads, a
 * missing serial port, the multi-board poll loop, calibration with save and reload, renamed and
 * averaged components, outputs reaching the outgoing frame, virtual links, PID heater output and
 * temperature-zone safety. Every board comes from Parameters, which points logs, calibration and
 * settings at a temp folder for each instance; Dispose removes it. Events are observed by
 * subscribing to the shared aggregator before the board is built and keeping the last arguments in
 * a local.
 */
using Belrador.SL2.Controllers;
using Belrador.SL2.Controllers.TemperatureZones;
using Belrador.SL2.Enums;
using Belrador.SL2.Lib;
using Belrador.SL2.Models;
using Belrador.SL2.Models.Base;
using Belrador.SL2.PID;
using Belrador.SLX.Events;
using Prism.Events;
using System;
using System.IO;
using System.Linq;
using System.Threading;
using Xunit;

namespace Belrador.Tests.SL2
{
    /// <summary>
    /// Board 12 as the program drives it: 005's controller, board model and frame processor, with the
    /// board in the program's test mode (canned replies) or on a port that does not exist.
    /// </summary>
    public class UnicardBoardTests : IDisposable
    {
        /// <summary>
        /// Every 005 map and controller is abstract (the program's own live in 006 and write to C:\);
        /// these two only name the temp folder and add nothing else.
        /// </summary>
        private sealed class BoardMap : MapBase
        {
            public override string CalibrationPath => Path.GetTempPath();
            public override string SettingsPath => Path.GetTempPath();
        }

        /// <summary>
        /// This only closes the generic controller over BoardMap so it can be constructed.
        /// </summary>
        private sealed class Board : UnicardController<BoardMap>
        {
            public Board(IUnicardControllerParameters parameters) : base(parameters) { }
        }

        /// <summary>
        /// A program's several-board controller over one test-mode board, counting its poll cycles.
        /// </summary>
        private sealed class Boards : MultiUnicardController
        {
            /// <summary>
            /// Counts Communicate calls that have returned. The test only compares it across
            /// sleeps, never against an exact number.
            /// </summary>
            public int Cycles;

            /// <summary>
            /// The board is added before Start, so polling includes it from the first cycle.
            /// </summary>
            public Boards(IEventAggregator eventAggregator, UnicardController board) : base(eventAggregator)
            {
                AddUnicard(board);
                Start();
            }

            /// <summary>
            /// The count goes up only after base.Communicate returns, so a cycle still in progress
            /// is not counted.
            /// </summary>
            protected override void Communicate()
            {
                base.Communicate();
                Cycles++;
            }
        }

        /// <summary>
        /// The trailing separator lets file paths be built by concatenation, as the safety-log
        /// check does with HeaterSafetyLog.txt.
        /// </summary>
        private readonly string _Folder = Path.Combine(Path.GetTempPath(), "BelradorSL2_" + Guid.NewGuid().ToString("N")) + Path.DirectorySeparatorChar;
        private readonly EventAggregator _Aggregator = new EventAggregator();

        public void Dispose()
        {
            // Not every test creates the folder, and Directory.Delete throws
            // DirectoryNotFoundException for a missing one.
            if (Directory.Exists(_Folder)) { Directory.Delete(_Folder, true); }
        }

        /// <summary>
        /// The defaults give a test-mode board on port 0; the missing-port test switches off test
        /// mode and passes port 77.
        /// </summary>
        private UnicardControllerParameters Parameters(bool isTestMode = true, byte comport = 0)
        {
            return new UnicardControllerParameters
            {
                BoardNumber = 12,
                Comport = comport,
                IsTestMode = isTestMode,
                EventAggregator = _Aggregator,
                Map = new BoardMap(),
                LogDirectory = _Folder,
                CalibrationDirectory = _Folder,
                SettingsDirectory = _Folder,
                DefaultSettings = new UnicardCalibrationDefaultSettings()
            };
        }

        [Fact]
        public void Read_InTestMode_UpdatesReadingsAndCommunication()
        {
            // Each local keeps the last arguments published for its event; they stay null if
            // nothing is published.
            UnicardCommunicationEventArgs communication = null;
            DataReceivedEventArgs received = null;
            _Aggregator.GetEvent<UnicardCommunicationEvent>().Subscribe(e => communication = e);
            _Aggregator.GetEvent<DataReceivedEvent>().Subscribe(e => received = e);

            using (var board = new Board(Parameters()))
            {
                board.Read();

                // First canned reply: AnalogIn1 bytes 50, 100 -> 25650 / 16 = 1603 counts; default
                // gain 1200, zero 180 -> 1200 * 1603 / 1000 - 180.
                Assert.Equal(1743, board.GetAnalogIn("AnalogIn1").Value);
                Assert.True(board.IsDataReceived);
                Assert.True(board.IsCommunicating);
                Assert.True(communication.Value);
                Assert.Equal((byte)12, communication.BoardNumber);
                Assert.True(received.Value);
                Assert.Equal("DataReceived", received.PropertyName);
            }
        }

        [Fact]
        public void Read_OnMissingPort_ReportsItAndGoesDownOnThirdFailure()
        {
            UnicardCommunicationEventArgs communication = null;
            _Aggregator.GetEvent<UnicardCommunicationEvent>().Subscribe(e => communication = e);

            // Port 77 is taken to be absent; the error text names it as COM77.
            using (var board = new Board(Parameters(isTestMode: false, comport: 77)))
            {
                // A read, a write and a second read all fail, yet IsCommunicating is still
                // expected to be true. Going down takes the third failed read.
                board.OpenRS232Comport();
                board.Read();
                board.Write();
                board.Read();
                Assert.True(board.IsCommunicating);

                // This third failure clears IsDataReceived and IsCommunicating, stores the error
                // text, and publishes a false communication event carrying the same text.
                board.Read();

                Assert.False(board.IsDataReceived);
                Assert.False(board.IsCommunicating);
                Assert.Equal("COM77 was not found", board.CommunicationErrorMessage);
                Assert.False(communication.Value);
                Assert.Equal("COM77 was not found", communication.CommunicationErrorMessage);
            }
        }

        [Fact]
        public void MultiBoard_Disposed_StopsPolling()
        {
            // The Boards constructor starts polling, and half a second is enough for at least one
            // cycle.
            var boards = new Boards(_Aggregator, new Board(Parameters()));
            Thread.Sleep(500);
            Assert.True(boards.Cycles > 0);

            // The 100 ms wait lets a cycle already running finish before the count is taken. A
            // further second with no change shows polling has stopped.
            boards.Dispose();
            Thread.Sleep(100);
            var cycles = boards.Cycles;
            Thread.Sleep(1000);

            Assert.Equal(cycles, boards.Cycles);
        }

        [Fact]
        public void Calibration_ChangesReading_AndSurvivesSaveAndLoad()
        {
            GainEventArgs gain = null;
            _Aggregator.GetEvent<GainEvent>().Subscribe(e => gain = e);

            using (var board = new Board(Parameters()))
            {
                var analogIn = board.GetAnalogIn("AnalogIn1");
                // Setpoint alone changes nothing until ApplySetpoint. Worked number: 2000 * 1603 /
                // 1000 - 3 = 3206 - 3 = 3203, with integer division in the expected value.
                analogIn.Gain.Setpoint = 2000;
                analogIn.Gain.ApplySetpoint();
                analogIn.Zero.Setpoint = 3;
                analogIn.Zero.ApplySetpoint();
                board.Read();

                Assert.Equal(2000 * 1603 / 1000 - 3, analogIn.Value);
                Assert.Equal(2000, gain.Value);
                Assert.Equal("AnalogIn1", gain.PropertyName);
                // The data is saved into the temp folder. The second board is built with the same
                // Parameters, so its reading shows gain 2000 and zero 3 loaded before anything is
                // set.
                board.SaveCalibrationData();
            }

            using (var board = new Board(Parameters()))
            {
                var analogIn = board.GetAnalogIn("AnalogIn1");
                board.Read();

                Assert.Equal(2000, analogIn.Gain.Value);
                Assert.Equal(3, analogIn.Zero.Value);
                Assert.Equal(2000 * 1603 / 1000 - 3, analogIn.Value);
            }
        }

        [Fact]
        public void CalibrationItem_SetToDefaultValue_RestoresGainAndZero()
        {
            // The defaults are gain 1200 and zero 180. SetToDefaultValue returns true here because
            // both values had been changed.
            var item = new BindableCalibrationItem<double>(_Aggregator, "AnalogIn1");
            item.Gain.Setpoint = 2000;
            item.Gain.ApplySetpoint();
            item.Zero.Setpoint = 3;
            item.Zero.ApplySetpoint();

            Assert.True(item.Gain.SetToDefaultValue());
            Assert.True(item.Zero.SetToDefaultValue());

            Assert.Equal(1200, item.Gain.Value);
            Assert.Equal(180, item.Zero.Value);
            // False here means the pending setpoints no longer differ from the restored values, so
            // a later ApplySetpoint would not bring back 2000 or 3.
            Assert.False(item.Gain.SetpointWillChangeValue);
            Assert.False(item.Zero.SetpointWillChangeValue);
        }

        [Fact]
        public void Rename_IsKeptInTheCalibrationItems()
        {
            // Unicard is used directly here, without a controller around it, and still needs the
            // parameters for its directories.
            using (var unicard = new Unicard(Parameters()))
            {
                unicard.GetAnalogIn("AnalogIn1").SetDisplayName("Vacuum");
                unicard.GetTemperatureZone("TemperatureZone1").SetDisplayName("Oven");

                var items = unicard.ExtractCalibrationData().CalibrationItems;

                Assert.Equal("Vacuum", items.Single(i => i.Key == "AnalogIn1").DisplayName);
                Assert.Equal("Oven", items.Single(i => i.Key == "TemperatureZone1").DisplayName);
                // Renaming TemperatureZone1 clears its IsDefaultComponent flag, while the
                // untouched TemperatureZone2 keeps it.
                Assert.False(items.Single(i => i.Key == "TemperatureZone1").IsDefaultComponent);
                Assert.True(items.Single(i => i.Key == "TemperatureZone2").IsDefaultComponent);
            }
        }

        [Fact]
        public void AveragedReadings_FormattedAverage_IsTheAverage()
        {
            using (var unicard = new Unicard(Parameters()))
            {
                var analogIn = unicard.GetAnalogIn("AnalogIn1");
                var pressureSensor = unicard.GetPressureSensor("PressureSensors1");
                analogIn.EnableAverageReading();
                pressureSensor.EnableAverageReading();

                // Two readings per component; the analog average is (2048 + 4096) / 2 = 3072.
                foreach (var reading in new[] { 2048.0, 4096.0 })
                {
                    analogIn.SetValue(reading);
                    pressureSensor.SetValue(reading);
                }

                // Pressure is scaled over the default range of 50: 25 and 50.
                Assert.Equal(3072, analogIn.FormattedAverageValue.Value);
                Assert.Equal(37.5, pressureSensor.FormattedAverageValue.Value);
            }
        }

        /// <summary>
        /// Rows give the component, its frame index, and the byte before and after. Solenoid1 sets
        /// bit 0x80 of byte 7 (0x0F to 0x8F). LED1 clears bit 0x10 of byte 9 (0xFC to 0xEC). GCOut1
        /// clears bit 0x01 of byte 8 (127 to 126).
        /// </summary>
        [Theory]
        [InlineData("Solenoid1", 7, 0x0F, 0x8F)]
        [InlineData("LED1", 9, 0xFC, 0xEC)]
        [InlineData("GCOut1", 8, 127, 126)]
        public void Write_OfOutput_ReachesFrame(string name, int index, int before, int after)
        {
            using (var unicard = new Unicard(Parameters()))
            {
                var process = new ProcessUnicard(unicard);
                Assert.Equal(before, process.GetOutput()[index]);

                IComponentSetValue<bool> output = name.StartsWith("LED") ? (IComponentSetValue<bool>)unicard.GetLED(name)
                    : name.StartsWith("GCOut") ? (IComponentSetValue<bool>)unicard.GetGCOut(name)
                    : unicard.GetSolenoid(name);
                output.SetValue(true);
                // The change shows up in GetOutput only after Process has built the frame again.
                process.Process(new byte[32], false);

                Assert.Equal(after, process.GetOutput()[index]);
            }
        }

        [Fact]
        public void LinkedAnalogOut_MirrorsIntoVirtualAnalogOut()
        {
            using (var unicard = new Unicard(Parameters()))
            {
                // Virtual components are switched on before the link is added.
                unicard.SetIsVitualComponentsEnabled(true);
                unicard.AddLinkComponent("AnalogOut1", "VirtualAnalogOut1");

                // Writing the physical output is expected to copy the same value, 200, into the
                // linked virtual output.
                unicard.GetAnalogOut("AnalogOut1").SetValue((byte)200);

                Assert.Equal(200, unicard.GetAnalogOut("VirtualAnalogOut1").Value);
            }
        }

        /// <summary>
        /// 2 * 10 = 20 % of 255 gives 51. With heaterMax 40 the same demand is capped at 40.
        /// </summary>
        [Theory]
        [InlineData(255, 51)]
        [InlineData(40, 40)]
        public void PidZone_HeaterByte_FollowsPidOutput_UpToHeaterMax(int heaterMax, int expected)
        {
            using (var unicard = new Unicard(Parameters()))
            {
                var process = new ProcessUnicard(unicard);
                // One all-zero reply: every zone reads -200, so the heaters are no longer held off.
                process.Process(new byte[32], true);
                var zone = unicard.GetTemperatureZone("TemperatureZone1");
                zone.SetTemperatureZoneType(TemperatureZoneTypes.Pid);
                zone.SetPIDConfig(new PidConfig(true, 2, 0, 0));
                zone.Controller.SetSetpoint(100, (byte)heaterMax);
                zone.SetValue(90);
                Thread.Sleep(20);

                process.Process(new byte[32], false);

                // 2 * (100 - 90) = 20 % of 255; zone 1 drives frame byte 13.
                Assert.Equal(expected, process.GetOutput()[13]);
            }
        }

        [Fact]
        public void HeaterPulse_AtFullPower_IsAlwaysOn()
        {
            // 255 is the top pulse level, so each of ten consecutive pulses must be on.
            var pulses = new PWMLookUpTable();

            Assert.All(Enumerable.Range(0, 10), i => Assert.True(pulses.GetNextPulse(byte.MaxValue)));
        }

        [Fact]
        public void TemperatureZone_OverMaxTemperature_TripsAndShutsDownUntilReset()
        {
            SafetyEventArgs safety = null;
            _Aggregator.GetEvent<SafetyEvent>().Subscribe(e => safety = e);

            using (var unicard = new Unicard(Parameters()))
            {
                var zone = unicard.GetTemperatureZone("TemperatureZone1");
                // The limit is 100 with maxFaultCount 2. Every reading of 150 counts as a fault
                // once the start-up delay has passed, and maxRiseRateDelta 1000 keeps the
                // rise-rate check from interfering.
                zone.SetSafetyConfig(new SafetyConfig(true, minTemperature: -100, maxTemperature: 100, maxFaultCount: 2,
                    maxRiseRateDelta: 1000, verboseLogging: false, logDirectory: _Folder));
                zone.Controller.SetSetpoint(500, 50);
                zone.SetHeaterPower(50);

                // The first four readings are tossed; the fifth starts the 8 s start-up delay.
                for (var i = 0; i < 5; i++) { zone.SetValue(150); }
                // 8200 ms runs past the 8 s delay with some margin, so the following readings are
                // checked.
                Thread.Sleep(8200);
                zone.SetValue(150);
                zone.SetValue(150);
                Assert.False(zone.IsSafetyTripped);

                // The third over-limit reading after the delay trips the zone, one more than
                // maxFaultCount.
                zone.SetValue(150);

                Assert.True(zone.IsSafetyTripped);
                // A trip forces setpoint -220 and HeaterMax 0, logs to the configured directory,
                // and refuses new setpoints until ResetSafety.
                Assert.Equal(-220, zone.Setpoint);
                Assert.Equal(0, zone.HeaterMax);
                Assert.Contains("Max Temp Exceeded", zone.SafetyMessage);
                Assert.True(safety.Value);
                Assert.Equal("TemperatureZone1", safety.PropertyName);
                Assert.True(File.Exists(_Folder + "HeaterSafetyLog.txt"));
                Assert.False(zone.Controller.SetSetpoint(200));

                // ResetSafety clears the trip, and after it SetSetpoint is accepted again.
                zone.Controller.ResetSafety();

                Assert.False(zone.IsSafetyTripped);
                Assert.True(zone.Controller.SetSetpoint(200));
            }
        }
    }
}
