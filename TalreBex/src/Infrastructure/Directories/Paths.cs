/*
 * Provides one shared instance each for application directory paths and for resource-backed file
 * installation. Paths roots everything at C:\ and puts application data in a "3100" subfolder of
 * Data. Files is built on Paths.Current and reads embedded resources through the project's
 * ResourceManager.
 */
using Belrador.Common.Directories;
using TalreBex.Infrastructure.Constants;
using TalreBex.Properties;
using System.Resources;

namespace TalreBex.Infrastructure.Directories
{
    internal sealed class Files : FilesBase<Paths>
    {
        public static Files Current { get; }

        static Files()
        {
            Current = new Files();
        }

        /// <summary>
        /// Passing Paths.Current here runs the static constructor of Paths first if it has not run
        /// yet, so the Paths instance already exists when this base constructor runs.
        /// </summary>
        private Files() : base(Paths.Current) { }

        protected override ResourceManager ResourceManager => Resources.ResourceManager;

        /// <summary>Install the Unicard firmware</summary>
        public void InstallUnicards()
        {
            this.InstallUnicard("Unicard12");
        }
    }

    internal sealed class Paths : PathsBase
    {
        /// <summary>
        /// This is recomputed on each read, joining the base Data path with the folder name from
        /// FileExtensions.
        /// </summary>
        public override string ApplicationData => Combine(Data, $"{FileExtensions.APPLICATION_FOLDER_NAME}\\");

        public static Paths Current { get; }

        static Paths()
        {
            Current = new Paths();
        }

        private Paths() : base("C:\\")
        { }

        public override void CreateDirectories()
        {
            base.CreateDirectories();
        }
    }
}
