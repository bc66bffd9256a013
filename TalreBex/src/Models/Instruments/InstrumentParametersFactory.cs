/*
 * Assembles instrument parameters at start-up. It loads the default override and configuration
 * files and takes clones of their models. It then finds the ports, builds the oven controller
 * types from the overrides, and resolves an Autodetect configuration from the Unicard device
 * description. Finally it packs everything together with the fixed board number.
 */
using TalreBex.Infrastructure.Constants;
using TalreBex.Infrastructure.Enums;
using TalreBex.Modules.Configuration.ViewModels;
using TalreBex.Modules.Override.ViewModels;
using Prism.Events;

namespace TalreBex.Models.Instruments
{
    internal static class InstrumentParametersFactory
    {
        internal static InstrumentParameters Create(IEventAggregator eventAggregator)
        {
            var overrideViewModel = new OverrideViewModel();
            overrideViewModel.LoadDefaultFile();
            var overrideModel = overrideViewModel.ShallowCloneOfUnderLyingModel();
            var configViewModel = new ConfigurationViewModel();
            configViewModel.LoadDefaultFile();
            var configModel = configViewModel.ShallowCloneOfUnderLyingModel();
            // Ports must be found before the configuration is resolved, because autodetection
            // reads the Unicard device description that ComportsFactory supplies.
            E3100Comports comports = ComportsFactory.Create(overrideModel);
            var ovenControllers = new OvenControllers(overrideModel);
            SetE3100Configuration(configModel, comports.UnicardDeviceDescription);
            return new InstrumentParameters(eventAggregator, AppConstants.BOARD_NUMBER, comports, configModel, ovenControllers);
        }

        private static void SetE3100Configuration(Modules.Configuration.Models.ConfigurationModel configModel, string deviceDescription)
        {
            // Any value other than Autodetect is an explicit choice and is kept.
            if (configModel.E3100Configuration != E3100Configuration.Autodetect)
            {
                // Overridden
                return;
            }

            configModel.E3100Configuration = GetE3100ConfigurationFromDeviceDescription(deviceDescription);
        }

        /// <summary>
        /// Matches by case-sensitive substring. A description containing "310XD SL2A", "310XD SL2"
        /// or "3100D" anywhere gives E3100D. Anything else gives E3100A, including null, empty or
        /// blank descriptions.
        /// </summary>
        private static E3100Configuration GetE3100ConfigurationFromDeviceDescription(string deviceDescription)
        {
            if (string.IsNullOrWhiteSpace(deviceDescription))
            {
                // Unknown - default to E3100A
                return E3100Configuration.E3100A;
            }

            if (deviceDescription.Contains("310XD SL2A") ||
                deviceDescription.Contains("310XD SL2") ||
                deviceDescription.Contains("3100D"))
            {
                return E3100Configuration.E3100D;
            }

            return E3100Configuration.E3100A;
        }
    }
}
