/*
 * Round-trips a LeakCheckViewModel through a file in a temp folder made for each test. Setting
 * values marks the model as needing a save, and a successful SaveToPath clears that flag. A fresh
 * instance loaded from the same path gets the values and the file name, with HasErrors false.
 */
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
        /// <summary>
        /// The trailing separator lets file names be appended with a plain +, as when the test
        /// builds its path.
        /// </summary>
        private readonly string _Folder = Path.Combine(Path.GetTempPath(), "BelradorLeakCheck_" + Guid.NewGuid().ToString("N")) + Path.DirectorySeparatorChar;

        public LeakCheckViewModelTests() => Directory.CreateDirectory(_Folder);

        public void Dispose() => Directory.Delete(_Folder, true);

        [Fact]
        public void Save_ThenLoad_RestoresTheValues()
        {
            var path = _Folder + "Check.3100.LeakCheck";
            var saved = new LeakCheckViewModel();
            saved.RoughPumpTarget = 2.5;
            saved.HighVacTarget = 150;
            saved.MTorrDrift = 40;
            saved.HoldVacuumDuration = 3.5;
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
    }
}
