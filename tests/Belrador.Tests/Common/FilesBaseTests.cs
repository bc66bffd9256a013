using System;
using System.Globalization;
using System.IO;
using System.Resources;
using Belrador.Common.Directories;
using Xunit;

namespace Belrador.Tests.Common
{
    public class FilesBaseTests : IDisposable
    {
        private readonly string _Root = Path.Combine(Path.GetTempPath(), "BelradorCommonFiles" + Guid.NewGuid().ToString("N")) + Path.DirectorySeparatorChar;

        public void Dispose()
        {
            if (Directory.Exists(_Root)) { Directory.Delete(_Root, true); }
        }

        [Fact]
        public void A_calibration_file_is_installed_from_the_resources_once_and_then_kept()
        {
            var paths = new TempPaths(_Root);
            paths.CreateDirectories();
            var files = new UnicardFiles(paths);
            var path = $"{paths.Calibration}Unicard12.xml";

            files.InstallUnicards();
            Assert.Equal("<Unicard12 />", File.ReadAllText(path));

            File.WriteAllText(path, "edited");
            files.InstallUnicards();
            Assert.Equal("edited", File.ReadAllText(path));
        }

        private sealed class TempPaths : PathsBase
        {
            public TempPaths(string root) : base(root) { }

            public override string ApplicationData => SmartLabs;
        }

        /// <summary>
        /// Installs like the program's Files class: the resource named after the board.
        /// </summary>
        private sealed class UnicardFiles : FilesBase<TempPaths>
        {
            public UnicardFiles(TempPaths paths) : base(paths) { }

            protected override ResourceManager ResourceManager { get; } = new NamedResources();

            public void InstallUnicards() => InstallUnicard("Unicard12");
        }

        private sealed class NamedResources : ResourceManager
        {
            public override string GetString(string name) => $"<{name} />";

            public override string GetString(string name, CultureInfo culture) => GetString(name);
        }
    }
}
