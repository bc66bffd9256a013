using Belrador.Common.Controllers;

namespace Belrador.Common.Cores
{
    /// <summary>
    /// Software based interface object that controls hardware.  For example a Valve Drive driver object
    /// controls the associated Valve Drive board.  A valve drive driver object may also have dependencies of
    /// other object included in its constructor to control limit switches or encoders that were not
    /// included on the valve drive board.
    /// </summary>
    public interface IBelradorCore
    {
        /// <summary>
        /// The controller that this core sends its commands through.
        /// </summary>
        IBelradorController Controller { get; }
        string CoreID { get; }
        string CoreType { get; }
        string DisplayName { get; }
        /// <summary>
        /// This is separate from Controller.IsEnabled, so the core and its controller are each
        /// reported as enabled on their own.
        /// </summary>
        bool IsCoreEnabled { get; }
    }
}
