/*
 * Temperature zone whose reading comes from an external thermocouple component and whose output
 * drives an external on/off heater. UpdateValue copies the thermocouple reading into the zone,
 * which runs the base control step. GenerateOutput turns the computed heater power byte into the
 * next pulse of a PWM lookup table and writes it to the heater.
 */
using Belrador.Common.Functions.Formats.Numerics;
using Belrador.SL2.Controllers.TemperatureZones;
using Belrador.SL2.Enums;
using Belrador.SL2.Interfaces;
using Belrador.SL2.Lib;
using Belrador.SL2.Models.Base;
using Prism.Events;

namespace Belrador.SL2.Models
{
    internal sealed class CompositeTemperatureZone : TemperatureZone
    {
        private readonly IComponentSetValue<bool> _Heater;
        private readonly IComponentValue<double> _ThermoCouple;
        private readonly PWMLookUpTable _PWMLookUp = new PWMLookUpTable();

        internal CompositeTemperatureZone(IEventAggregator eventAggregator, IComponentValue<double> thermoCouple,
            IComponentSetValue<bool> heater, byte boardNumber, string key, string name,
            IUnicardCalibrationDefaultValues calDefault) : base(eventAggregator, boardNumber, key, name, calDefault)
        {
            _ThermoCouple = thermoCouple;
            _Heater = heater;
        }

        internal void UpdateValue()
        {
            base.SetValue(_ThermoCouple.Value);
        }

        /// <summary>
        /// Outside writes are refused and report no change; readings enter only through
        /// UpdateValue.
        /// </summary>
        public override bool SetValue(double value)
        {
            return false;
        }

        internal void GenerateOutput()
        {
            var value = _PWMLookUp.GetNextPulse(GenerateHeaterControl());
            _Heater.SetValue(value);
        }

        public override ICalibrationItem<int> Gain => base.Gain;


        private byte GenerateHeaterControl()
        {
            var bit = BitBdn.Generate(TemperatureZoneTypes.Heater, this);

            // When the result says to ignore VT, its power is returned as is, with no offset, no
            // HeaterMax cap, no stored VT values and no recorded heater power.
            if (bit.IgnoreVT)
                return bit.HeaterPower;
            HeaterVT1 = bit.VT1;
            HeaterVT2 = bit.VT2;

            var returnVal = Bytes.LimitToByte(bit.HeaterPower + HeaterPowerOffset);

            if (returnVal > HeaterMax)
                returnVal = HeaterMax;

            SetHeaterPower(returnVal);

            return returnVal;
        }
    }
}
