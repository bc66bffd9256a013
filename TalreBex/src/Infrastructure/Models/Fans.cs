/*
 * Exposes on/off control of up to two fans that sit on the Unicard controller's aux temperature
 * zones Aux1 and Aux2. A fan exists only when its matching aux configuration equals E3108Fan.
 * Otherwise its getter returns false and its setter does nothing, so callers need not check the
 * configuration first.
 */
using TalreBex.Modules.Configuration.Models;
using TalreBex.Infrastructure.Enums;
using TalreBex.Infrastructure.Interfaces;
using Belrador.SL2.Controllers;

namespace TalreBex.Infrastructure.Models
{
    internal sealed class Fans : IFans
    {
        private readonly UnicardController _UnicardController;
        private readonly AuxConfiguration _Oven1Config;
        private readonly AuxConfiguration _Oven2Config;

        #region C&DTORs

        /// <summary>
        /// Both aux configurations are read once here, so every fan check below uses the values the
        /// configuration model held at construction.
        /// </summary>
        internal Fans(UnicardController controller, ConfigurationModel config)
        {
            _UnicardController = controller;
            _Oven1Config = config.Aux1Configuration;
            _Oven2Config = config.Aux2Configuration;
        }
        #endregion

        public bool Fan1
        {
            get
            {
                // The && short-circuits, so the Aux1 zone is looked up only when a fan is
                // configured on it; Fan2 does the same for Aux2.
                return (_Oven1Config.Equals(AuxConfiguration.E3108Fan)) &&
                       _UnicardController.GetTemperatureZone(true, @"Aux1").Setpoint;
            }
            set
            {
                if (_Oven1Config.Equals(AuxConfiguration.E3108Fan))
                    _UnicardController.GetTemperatureZone(true, @"Aux1").Controller.SetSetpoint(value);
            }
        }

        public bool Fan2
        {
            get
            {
                return (_Oven2Config.Equals(AuxConfiguration.E3108Fan)) &&
                       _UnicardController.GetTemperatureZone(true, @"Aux2").Setpoint;
            }
            set
            {
                if (_Oven2Config.Equals(AuxConfiguration.E3108Fan))
                    _UnicardController.GetTemperatureZone(true, @"Aux2").Controller.SetSetpoint(value);
            }
        }

        /// <summary>
        /// Each fan is switched only if its aux is configured as a fan, so the aux zone of an
        /// unconfigured oven is never written.
        /// </summary>
        public void TurnOnAllFans()
        {
            if (_Oven1Config.Equals(AuxConfiguration.E3108Fan))
                Fan1 = true;
            if (_Oven2Config.Equals(AuxConfiguration.E3108Fan))
                Fan2 = true;
        }

        public void TurnOffAllFans()
        {
            if (_Oven1Config.Equals(AuxConfiguration.E3108Fan))
                Fan1 = false;
            if (_Oven2Config.Equals(AuxConfiguration.E3108Fan))
                Fan2 = false;
        }
    }
}
