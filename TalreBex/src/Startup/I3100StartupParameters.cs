/*
 * Startup parameters bound to ConfigurationViewModel that also give startup the E3100 comports,
 * unicard controller parameters, oven controllers and the E3100 configuration enum value.
 */
using Belrador.Common.Modules.Startup;
using Belrador.SL2.Controllers;
using TalreBex.Infrastructure.Interfaces;
using TalreBex.Modules.Configuration.ViewModels;

namespace TalreBex.Startup
{
    internal interface I3100StartupParameters : IStartupParameters<ConfigurationViewModel>
    {
        I3100Comports E3100Comports { get; }
        IUnicardControllerParameters E3100ControllerParameters { get; }
        IOvenControllers OvenControllers { get; }
        TalreBex.Infrastructure.Enums.E3100Configuration E3100Configuration { get; }
    }
}
