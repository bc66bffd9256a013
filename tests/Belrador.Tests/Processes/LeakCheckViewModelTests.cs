using System;
using System.IO;
using TalreBex.Modules.LeakCheck.ViewModels;
using Xunit;

namespace Belrador.Tests.Processes
{
    /// <summary>
    /// The LEAK CHECK tab's file: LeakCheckViewModel writing and reading *.3100.LeakCheck files.
    /// </summary>
    public class LeakCheckViewModelTests : IDisposable
    {
        private readonly string _Folder = Path.Combine(Path.GetTempPath(), "BelradorLeakCheck_" + Guid.NewGuid().ToString("N")) + Path.DirectorySeparatorChar;

        public LeakCheckViewModelTests() => Directory.CreateDirectory(_Folder);

        public void Dispose() => Directory.Delete(_Folder, true);

        private static LeakCheckViewModel Edited(double roughPumpTarget, double highVacTarget, double mTorrDrift, double holdVacuumDuration)
        {
            var viewModel = new LeakCheckViewModel();
            viewModel.RoughPumpTarget = roughPumpTarget;
            viewModel.HighVacTarget = highVacTarget;
            viewModel.MTorrDrift = mTorrDrift;
            viewModel.HoldVacuumDuration = holdVacuumDuration;
            return viewModel;
        }

        [Fact]
        public void Save_ThenLoad_RestoresTheValues()
        {
            var path = _Folder + "Check.3100.LeakCheck";
            var saved = Edited(2.5, 150, 40, 3.5);
            Assert.True(saved.RequireSave);

            Assert.True(saved.SaveToPath(path));
            var loaded = new LeakCheckViewModel();
            Assert.True(loaded.LoadFromPath(path));

            Assert.False(saved.RequireSave);
            Assert.Equal(path, loaded.FileName);
            Assert.Equal(2.5, loaded.RoughPumpTarget);
            Assert.Equal(150, loaded.HighVacTarget);
            Assert.Equal(40, loaded.MTorrDrift);
            Assert.Equal(3.5, loaded.HoldVacuumDuration);
            Assert.False(loaded.HasErrors);
        }

        /// <summary>
        /// An out-of-range value typed in the tab raises the errors that disable Save, and that path
        /// refreshes the commands through WPF, which Mono lacks. Loading a file with invalid values
        /// prevented applies the same [Range] bounds and brings each value to its nearest bound.
        /// </summary>
        [Fact]
        public void Load_OfOutOfRangeValues_KeepsThemWithinTheRanges()
        {
            var path = _Folder + "Wide.3100.LeakCheck";
            File.WriteAllText(path, "<?xml version=\"1.0\"?><LeakCheckModel><HighVacTarget>2500</HighVacTarget>" +
                "<HoldVacuumDuration>0.1</HoldVacuumDuration><MTorrDrift>0</MTorrDrift><RoughPumpTarget>5</RoughPumpTarget></LeakCheckModel>");

            var loaded = new LeakCheckViewModel();
            loaded.PreventInvalidValuesOnFileLoad();
            Assert.True(loaded.LoadFromPath(path));

            Assert.Equal(3, loaded.RoughPumpTarget);
            Assert.Equal(2000, loaded.HighVacTarget);
            Assert.Equal(1, loaded.MTorrDrift);
            Assert.Equal(0.2, loaded.HoldVacuumDuration);
            Assert.False(loaded.HasErrors);
        }
    }
}
