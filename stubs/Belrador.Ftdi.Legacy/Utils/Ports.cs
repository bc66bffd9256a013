// STAND-IN: part of the Belrador.Ftdi.Legacy stand-in for FTDI USB device detection (see
// FtdiDeviceFinder.cs).

namespace Belrador.Ftdi.Legacy.Utils
{
    /// <summary>
    /// Com port numbers used by device detection.
    /// </summary>
    public static class Ports
    {
        #region Constants
        /// <summary>
        /// The lowest com port number searched when detecting a device (COM1 upward).
        /// </summary>
        public const byte LowerBoundForDetection = 1;
        #endregion
    }
}
