/*
 * Wraps an oven controller created by OvenControllerFactory from OvenParameters, passing
 * communication, setpoint and heater-off calls through to it. It also judges whether the oven
 * temperature lies within 5 degrees of its setpoint, and sends the temperature format once on
 * construction.
 */
using Belrador.Modbus.Controllers.OvenController;
using Belrador.Modbus.Enums;
using TalreBex.Infrastructure.Interfaces;
using TalreBex.Models.Instruments.Ovens.Infrastructure.Models;

namespace TalreBex.Models.Instruments.Ovens
{
    public sealed class E31XXOven : IE31XXOven
    {
        #region Constants

        private const int ACCEPTABLE_TEMPERATURE_VARIANCE = 5;

        #endregion Constants

        #region Constructors

        public E31XXOven(OvenParameters parameters)
        {
            Oven = OvenControllerFactory.GenerateOvenController(parameters.EventAggregator, parameters.Controller, parameters.Comport, parameters.Id);
            SetInitialTemperatureFormat();
        }
        #endregion

        #region Properties

        public byte Comport => Oven.Comport;

        public int Id => Oven.Id;

        /// <summary>
        /// Inclusive band of ±5 around the setpoint: with Setpoint 200, values from 195 to 205
        /// count as at setpoint, and 205.1 does not.
        /// </summary>
        public bool IsAtSetpoint => Oven.Value >= _MinSetpointVariation && Oven.Value <= _MaxSetpointVariation;

        public bool IsCommunicating => Oven.IsCommunicating;

        public OvenController Oven { get; }

        public double Setpoint => Oven.Setpoint;

        public double Value => Oven.Value;

        private double _MaxSetpointVariation => Setpoint + ACCEPTABLE_TEMPERATURE_VARIANCE;

        private double _MinSetpointVariation => Setpoint - ACCEPTABLE_TEMPERATURE_VARIANCE;






        #endregion Properties

        #region Methods

        public void Communicate()
        {
            // A disabled controller is not asked to communicate at all.
            if (Oven.IsDisabled)
            {
                return;
            }

            Oven.Communicate();
        }

        public void SetSetpoint(double setpoint) => Oven.SetSetpoint(setpoint);

        public void TurnOff() =>  Oven.TurnOffHeater();

        private bool SetInitialTemperatureFormat()
        {
            // Called from the constructor, which ignores the returned bool, so the object is
            // created even if this send fails.
            return Oven.SendTemperatureFormat(true);
        }

        #endregion Methods
    }
}
