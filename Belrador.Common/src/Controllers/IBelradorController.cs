using Belrador.Common.Communication;

namespace Belrador.Common.Controllers
{
    /// <summary>
    /// A controller also reports communication state and raises change events through
    /// ICommunicationListener.
    /// </summary>
    public interface IBelradorController : ICommunicationListener
    {
        /// <summary>
        /// Unique identifier for the controller
        /// </summary>
        string ControllerID { get; }

        /// <summary>
        /// Human-readable name of the controller
        /// </summary>
        string DisplayName { get; }

        /// <summary>
        /// Type of controller, usually the class name
        /// </summary>
        string ControllerType { get; }

        /// <summary>
        /// Determines if the controller has been intialized correctly and it can control parts they way they are designed to be.
        /// </summary>
        bool IsEnabled { get; }

        /// <summary>
        /// Sends a control command to keep the communication link alive.  Each controller transmits this command differently.
        /// </summary>
        void SendLinkActive();

        string ToString();
    }
}
