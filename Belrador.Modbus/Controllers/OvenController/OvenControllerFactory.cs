using Belrador.Modbus.Enums;
using Prism.Events;

namespace Belrador.Modbus.Controllers.OvenController
{
    /// <summary>
    /// Creates the oven controller for a controller type.
    /// </summary>
    public static class OvenControllerFactory
    {
        #region Methods
        /// <summary>
        /// Creates the controller of one oven. For <see cref="OvenControllerType.None"/> or comport 0
        /// the controller is disabled and does no I/O.
        /// </summary>
        /// <param name="eventAggregator">The aggregator its values are published on; may be null.</param>
        /// <param name="type">The controller model fitted to the oven.</param>
        /// <param name="comport">The com port number of the controller.</param>
        /// <param name="id">The oven id.</param>
        public static OvenController GenerateOvenController(IEventAggregator eventAggregator, OvenControllerType type, byte comport, int id)
        {
            // OV_4x8 is the only model; its register map is OV4x8Registers.
            return new OvenController(eventAggregator, type, comport, id);
        }
        #endregion
    }
}
