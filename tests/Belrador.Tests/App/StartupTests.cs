/*
 * Checks start-up in the shared temp folder. Folders are created, Unicard12.xml is installed only
 * when it is missing, and the board reads its calibration from that file. The test-mode instrument
 * communicates, disables ovens that have no controller and gives live readings. A running core
 * publishes the up time.
 */
using System;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Belrador.Common.Modules.ApplicationStatus.Events;
using Belrador.SLX.Events;
using Prism.Events;
using TalreBex.Infrastructure.Directories;
using TalreBex.Infrastructure.Enums;
using TalreBex.Models.Core;
using TalreBex.Properties;
using Xunit;

namespace Belrador.Tests.App
{
    [Collection("App")]
    public class StartupTests
    {
        [Fact]
        public void StartUp_InstallsUnicard12Once_AndTheBoardLoadsItAsItsCalibration()
        {
            Paths.Current.CreateDirectories();
            Assert.All(new[] { Paths.Current.Methods, Paths.Current.Sequences, Paths.Current.Calibration, Paths.Current.Configuration, Paths.Current.Logs },
                folder => Assert.True(Directory.Exists(folder)));

            var file = Paths.Current.Calibration + "Unicard12.xml";
            // The file is deleted first, so this install must write it fresh from the resource.
            File.Delete(file);
            Files.Current.InstallUnicards();
            Assert.Equal(Resources.Unicard12, File.ReadAllText(file));

            // A calibrated file survives the next start-up, and the board reads it.
            var calibration = XDocument.Load(file);
            // PressureSensors1 is the entry whose gain and zero the psia sensor reports below.
            var psia = calibration.Descendants("CalibrationItem").Single(x => (string)x.Element("Key") == "PressureSensors1");
            psia.Element("Gain").Value = "1500";
            psia.Element("Zero").Value = "7";
            calibration.Save(file);
            var calibrated = File.ReadAllText(file);

            // A second install must leave an existing, edited file untouched.
            Files.Current.InstallUnicards();
            Assert.Equal(calibrated, File.ReadAllText(file));

            var instrument = AppStartup.BuildInstrument(new EventAggregator(), out _);
            Assert.Equal(1500, instrument.PressureSensors.PsiaSensor.Gain.Value);
            Assert.Equal(7, instrument.PressureSensors.PsiaSensor.Zero.Value);
        }

        [Fact]
        public void TestMode_BuildsTheInstrument_OvensWithoutControllerAreDisabled_AndReadingsAreLive()
        {
            var eventAggregator = new EventAggregator();
            var instrument = AppStartup.BuildInstrument(eventAggregator, out _);

            Assert.True(instrument.IsCommunicating);
            Assert.All(new[] { instrument.Oven1, instrument.Oven2, instrument.Oven3, instrument.Oven4 }, oven => Assert.True(oven.Oven.IsDisabled));

            // Zero becomes -round(1638.4) = -1638, which reads back as about 19.995 psia, inside
            // the 0.05 tolerance.
            AppStartup.SetPsia(instrument, 20);
            Assert.True(AppStartup.WaitFor(() => System.Math.Abs(instrument.PressureSensors.PsiaSensor.Value - 20) < 0.05));

            bool? isCommunicating = null;
            eventAggregator.GetEvent<UnicardCommunicationEvent>().Subscribe(e => isCommunicating = e.Value);
            // Refresh publishes the communication state on this thread, so the value is set before
            // the assert.
            instrument.Refresh();
            Assert.True(isCommunicating);
        }

        [Fact]
        public void CoreTick_PublishesTheUpTime()
        {
            var eventAggregator = new EventAggregator();
            var instrument = AppStartup.BuildInstrument(eventAggregator, out var startupParameters);
            // AlwaysOn/AlwaysOff would execute the high vacuum command, which cannot run here.
            startupParameters.Configuration.AutostartStatus = Autostart.NoChange;
            TimeSpan? upTime = null;
            eventAggregator.GetEvent<ApplicationUpTimeChangedEvent>().Subscribe(e => upTime = e.Value);

            // Disposing the core when the block ends stops it after the first up time arrives.
            using (new Core(eventAggregator, instrument, startupParameters))
            {
                Assert.True(AppStartup.WaitFor(() => upTime.HasValue));
            }
        }
    }
}
