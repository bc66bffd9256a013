using System;
using System.IO;
using System.Threading;
using Belrador.SL2.Controllers;
using Prism.Events;
using TalreBex.Infrastructure.Directories;
using TalreBex.Models.Instruments;
using TalreBex.Startup;
using Xunit;

namespace Belrador.Tests.App
{
    /// <summary>
    /// Paths roots every folder at "C:\" and has no setting to move it. On Linux such a path
    /// is a relative file name, so pointing the current directory at a temp folder puts all of the
    /// program's folders and files there. The directory is left there: the board and oven timers
    /// that the tests start keep running until the process ends.
    /// </summary>
    public sealed class AppFolderFixture
    {
        public AppFolderFixture()
        {
            Folder = Path.Combine(Path.GetTempPath(), "TalreBex_" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Folder);
            Environment.CurrentDirectory = Folder;
        }

        public string Folder { get; }
    }

    [CollectionDefinition("App")]
    public class AppCollection : ICollectionFixture<AppFolderFixture>
    {
    }

    /// <summary>
    /// Start-up as InstrumentViewModel runs it, in the program's test mode.
    /// </summary>
    internal static class AppStartup
    {
        internal static Instrument BuildInstrument(IEventAggregator eventAggregator, out E3100StartupParameters startupParameters)
        {
            Paths.Current.CreateDirectories();
            Files.Current.InstallUnicards();
            startupParameters = E3100StartupParametersFactory.Create(eventAggregator, true);
            // The board keeps logging from its timer after the test run has ended and the runner
            // may have moved the current directory back, so its log folder is made absolute.
            var board = (UnicardControllerParameters)startupParameters.E3100ControllerParameters;
            board.LogDirectory = Path.GetFullPath(board.LogDirectory);
            return new Instrument(startupParameters);
        }

        /// <summary>
        /// Sets the psia reading through the sensor's calibration: with gain 0 the board reads
        /// -zero counts, and the psia sensor turns counts into psia as counts / 4096 * 50.
        /// </summary>
        internal static void SetPsia(Instrument instrument, double psia)
        {
            var sensor = instrument.PressureSensors.PsiaSensor;
            sensor.Gain.Setpoint = 0;
            sensor.Gain.ApplySetpoint();
            sensor.Zero.Setpoint = -(int)Math.Round(psia * 4096 / 50);
            sensor.Zero.ApplySetpoint();
        }

        internal static bool WaitFor(Func<bool> condition, int milliseconds = 5000)
        {
            var end = DateTime.UtcNow.AddMilliseconds(milliseconds);
            while (!condition())
            {
                if (DateTime.UtcNow > end) { return false; }
                Thread.Sleep(50);
            }
            return true;
        }
    }
}
