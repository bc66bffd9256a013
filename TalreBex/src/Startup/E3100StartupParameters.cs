/*
 * Carries what startup needs for this instrument: the Unicard controller parameters, the oven
 * controller types, the comport numbers and the resolved configuration, alongside the
 * configuration, paths and test-mode values it inherits.
 */
using Belrador.Common.Modules.Startup;
using Belrador.SL2.Controllers;
using TalreBex.Infrastructure.Interfaces;
using TalreBex.Modules.Configuration.ViewModels;

namespace TalreBex.Startup
{
    internal class E3100StartupParameters : StartupParametersBase<ConfigurationViewModel>, I3100StartupParameters
    {
        public IUnicardControllerParameters E3100ControllerParameters { get; set; }

        public IOvenControllers OvenControllers { get; set; }

        public I3100Comports E3100Comports { get; set; }

        public TalreBex.Infrastructure.Enums.E3100Configuration E3100Configuration { get; set; }
    }
}
