using System.Collections.Generic;

namespace Belrador.Common.Controllers
{
    /// <summary>
    /// Settings that describe a controller and its board-to-port mapping.
    /// </summary>
    public interface IBelradorControllerParameters
    {
        /// <summary>
        /// Type of controller, usually the class name
        /// </summary>
        string ControllerType { get; }

        /// <summary>
        /// Unique identifier for the controller
        /// </summary>
        string ControllerID { get; }

        /// <summary>
        /// Human-readable name of the controller
        /// </summary>
        string DisplayName { get; }

        /// <summary>
        /// Determines if the controller has been intialized correctly and it can control parts they way they are designed to be.
        /// </summary>
        bool IsEnabled { get; }

        /// <summary>
        /// Collection of board address for the given serial port
        /// </summary>
        IEnumerable<byte> BoardNumbers { get; }

        /// <summary>
        /// The ICT and 4C boards each have an address, this is a collection of the addresses and their associated serial port numbers.
        /// </summary>
        IDictionary<byte, byte> ComportByBoardNumber { get; }
    }
}
