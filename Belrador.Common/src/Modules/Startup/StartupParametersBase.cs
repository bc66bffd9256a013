using Belrador.Common.Directories;

namespace Belrador.Common.Modules.Startup
{
    /// <summary>
    /// Carries the configuration, the folder layout and the test-mode flag to the instrument and its
    /// core.
    /// </summary>
    public abstract class StartupParametersBase<TConfiguration> : IStartupParameters<TConfiguration>
    {
        public TConfiguration Configuration { get; set; }

        public IPaths Paths { get; set; }

        public bool IsTestMode { get; set; }
    }
}
