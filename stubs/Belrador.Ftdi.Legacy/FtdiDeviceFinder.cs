// STAND-IN: this file stands in for Belrador.Ftdi.Legacy, the maker's driver-level detection of
// the FTDI USB device (the Unicard board's USB-serial adapter). That device and its driver are not
// on these machines, so this stand-in always reports that no device was found (Comport 0, null
// DeviceDescription); the caller (006 ComportsFactory) then falls back as it already does.

namespace Belrador.Ftdi.Legacy
{
    /// <summary>
    /// Finds the com port of an FTDI USB device. Stand-in: reports no device.
    /// </summary>
    public class FtdiDeviceFinder
    {
        #region Methods
        /// <summary>
        /// Searches the FTDI devices from the given port number upward for a Unicard identified by
        /// the given name and version.
        /// </summary>
        /// <param name="name">The name the device description must contain, for example "3100".</param>
        /// <param name="version">The instrument version of the Unicard.</param>
        /// <param name="lowerBound">The lowest com port number searched.</param>
        /// <returns>The device found; Comport 0 and a null description when none is found (always, in this stand-in).</returns>
        public FtdiDevice FindUnicardDevice(string name, byte version, byte lowerBound)
        {
            return new FtdiDevice();
        }
        #endregion
    }

    /// <summary>
    /// The com port and description of a detected FTDI device.
    /// </summary>
    public class FtdiDevice
    {
        #region Properties
        /// <summary>
        /// The com port number of the device; 0 when no device was found.
        /// </summary>
        public byte Comport { get; }

        /// <summary>
        /// The description the device reports; null when no device was found.
        /// </summary>
        public string DeviceDescription { get; }
        #endregion
    }
}
