/*
 * Holds the controller type for each of four ovens, fixed at construction, either copied from an
 * override model or passed in directly.
 */
using TalreBex.Infrastructure.Interfaces;
using TalreBex.Modules.Override.Models;
using Belrador.Modbus.Enums;

namespace TalreBex.Models.Instruments
{
    internal sealed class OvenControllers : IOvenControllers
    {
        internal OvenControllers(IOverrideModel overrideModel)
        {
            Oven1Controller = overrideModel.Oven1Controller;
            Oven2Controller = overrideModel.Oven2Controller;
            Oven3Controller = overrideModel.Oven3Controller;
            Oven4Controller = overrideModel.Oven4Controller;
        }

        /// <summary>
        /// The parameter names match the property names, so the this. prefix is what makes each
        /// line assign the property rather than assign the parameter to itself.
        /// </summary>
        internal OvenControllers(OvenControllerType Oven1Controller,
                                    OvenControllerType Oven2Controller,
                                    OvenControllerType Oven3Controller,
                                    OvenControllerType Oven4Controller,
                                    IOverrideModel overrideModel = null)
        {
            this.Oven1Controller = Oven1Controller;
            this.Oven2Controller = Oven2Controller;
            this.Oven3Controller = Oven3Controller;
            this.Oven4Controller = Oven4Controller;
        }

        /// <summary>
        /// Get-only, so the types set by either constructor cannot change afterwards.
        /// </summary>
        public OvenControllerType Oven1Controller { get; }
        public OvenControllerType Oven2Controller { get; }
        public OvenControllerType Oven3Controller { get; }
        public OvenControllerType Oven4Controller { get; }
    }
}
