/*
 * Assembles the startup parameters from saved settings. Create loads the override and
 * configuration defaults, derives comports and oven controllers from the override model, and
 * resolves an Autodetect configuration from the Unicard device description. It then builds the
 * Unicard controller parameters from those comports and the shared Paths. The controller
 * parameters are attached last because they read their directories from the startup parameters'
 * Paths.
 */
using Belrador.SL2.Controllers;
using TalreBex.Infrastructure.Constants;
using TalreBex.Infrastructure.Directories;
using TalreBex.Infrastructure.Enums;
using TalreBex.Models.Instruments.E3100;
using TalreBex.Modules.Configuration.Models;
using TalreBex.Modules.Configuration.ViewModels;
using TalreBex.Modules.Override.ViewModels;
using Prism.Events;
using TalreBex.Models.Instruments;

namespace TalreBex.Startup
{
    internal class E3100StartupParametersFactory
    {
        /// <summary>
        /// isTestMode goes to both the startup parameters and the controller parameters.
        /// </summary>
        internal static E3100StartupParameters Create(IEventAggregator eventAggregator, bool isTestMode)
        {
            var ovrVm = new OverrideViewModel();
            ovrVm.LoadDefaultFile();
            var overrideModel = ovrVm.ShallowCloneOfUnderLyingModel();

            var configViewModel = new ConfigurationViewModel();
            configViewModel.LoadDefaultFile();
            // SetE3100Configuration writes to this model object, and this object's value is the
            // one copied into the startup parameters.
            ConfigurationModel config = configViewModel.ShallowCloneOfUnderLyingModel();

            var e3100Comports = ComportsFactory.Create(overrideModel);
            var ovenControllers = new OvenControllers(overrideModel);

            // This must run before the parameters object is built, because the initializer copies
            // config.E3100Configuration.
            SetE3100Configuration(config, e3100Comports.UnicardDeviceDescription);

            var startupParameters = new E3100StartupParameters()
            {
                E3100Comports = e3100Comports,
                OvenControllers = ovenControllers,
                E3100Configuration = config.E3100Configuration,
                Configuration = configViewModel,     
                Paths = Paths.Current, 
                IsTestMode = isTestMode
            };

            // This is built after startupParameters so that its calibration, configuration and log
            // directories come from that object's Paths, which here is Paths.Current.
            var controllerParameters = new UnicardControllerParameters()
            {
                IsTestMode = isTestMode,
                BoardNumber = AppConstants.BOARD_NUMBER,
                Comport = e3100Comports.UnicardComport,
                EventAggregator = eventAggregator,
                CalibrationDirectory = startupParameters.Paths.Calibration,
                SettingsDirectory = startupParameters.Paths.Configuration,
                LogDirectory = startupParameters.Paths.Logs,
                Map = new E3100Map()
            };

            startupParameters.E3100ControllerParameters = controllerParameters;

            return startupParameters;
        }

        private static void SetE3100Configuration(ConfigurationModel configModel, string deviceDescription)
        {
            // A configuration chosen explicitly is kept as it is; only Autodetect is replaced.
            if (configModel.E3100Configuration is not E3100Configuration.Autodetect)
            {
                return;
            }

            configModel.E3100Configuration = GetE3100ConfigurationFromDeviceDescription(deviceDescription);
        }

        private static E3100Configuration GetE3100ConfigurationFromDeviceDescription(string deviceDescription)
        {
            // A null, empty or whitespace description defaults to E3100A. Otherwise, containing
            // any of the three markers selects E3100D, and the match is case-sensitive: "Port
            // 3100D" gives E3100D, while "port 3100d" or "Port 3100A" gives E3100A.
            return string.IsNullOrWhiteSpace(deviceDescription)
                ? E3100Configuration.E3100A
                : deviceDescription.Contains("310XD SL2A") ||
                  deviceDescription.Contains("310XD SL2") ||
                  deviceDescription.Contains("3100D")
                ? E3100Configuration.E3100D
                : E3100Configuration.E3100A;
        }
    }
}
