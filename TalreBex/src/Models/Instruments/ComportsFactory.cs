/*
 * Works out the serial ports for the instrument. When the Unicard override is on, every port comes
 * from the override model. Otherwise an FTDI device search supplies the Unicard port and
 * description, and only the oven ports come from the overrides.
 */
using Belrador.Common.Globalization.Dictionaries;
using Belrador.Common.Modules.SplashScreen;
using Belrador.Ftdi.Legacy;
using Belrador.Ftdi.Legacy.Utils;
using TalreBex.Infrastructure.Constants;
using TalreBex.Infrastructure.Enums;
using TalreBex.Modules.Override.Models;

namespace TalreBex.Models.Instruments
{
    internal static class ComportsFactory
    {
        #region Internal Methods

        internal static E3100Comports Create(IOverrideModel overrides)
        {
            SplashScreenHelper.ShowStartUpStatus("Getting Unicard Comport...");

            if (overrides.IsUnicardOverrideEnabled)
            {
                return new E3100Comports(overrides);
            }

            // The search is keyed on the instrument id, the E3100 version byte and a lower port
            // bound for detection.
            var unicardDevice = new FtdiDeviceFinder().FindUnicardDevice(AppConstants.INSTRUMENT_ID, (byte)InstrumentVersion.E3100, Ports.LowerBoundForDetection);

            return new E3100Comports(unicardDevice.Comport, unicardDevice.DeviceDescription, overrides);
        }

        #endregion Internal Methods
    }
}
