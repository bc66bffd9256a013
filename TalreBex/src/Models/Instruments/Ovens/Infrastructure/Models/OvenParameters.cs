/*
 * An immutable bundle of the values needed to create an oven controller. Every constructor
 * argument is optional, so a bare new OvenParameters() carries no event aggregator, ID 0, comport
 * 0 and the OV_4x8 controller type.
 */
using Belrador.Modbus.Controllers.OvenController;
using Belrador.Modbus.Enums;
using Prism.Events;

namespace TalreBex.Models.Instruments.Ovens.Infrastructure.Models
{
    public sealed class OvenParameters
    {
        #region Constructors

        public OvenParameters(IEventAggregator? eventAggregator = null,
            int id = 0,
            byte comport = 0,
            OvenControllerType controller = OvenControllerType.OV_4x8)
        {
            EventAggregator = eventAggregator;

            Id = id;
            Comport = comport;
            Controller = controller;
        }

        #endregion Constructors

        #region Properties

        public byte Comport { get; }
        public IEventAggregator? EventAggregator { get; }

        public int Id { get; }

        public OvenControllerType Controller { get; }

        #endregion Properties
    }
}
