/*
 * Tunes a temperature zone's heater power offset from a window of readings, with one Control call
 * per window. Control first stores the readings' max, min and spread in fields, and the private
 * tests read those fields, so the tests only hold after that step. Control stops at the first rule
 * that matches. Each change goes through UpdateOffset, which adds the step to a running offset,
 * pushes the total to the zone controller and then blocks further changes for
 * TemperatureReadingsSize more Control calls.
 */
using Belrador.MVVM.Models.Base;
using Prism.Events;
using System.Collections.Generic;
using System.Linq;

namespace Belrador.SL2.Controllers.TemperatureZones
{
    internal class PowerController : EventAggregatorBase
    {
        /// <summary>
        /// Calls left before the next offset change is allowed. UpdateOffset sets it, and each
        /// Control call that gets past the empty-readings check counts it down by one.
        /// </summary>
        private int _CountDown;
        private readonly TemperatureZoneController _Controller;
        private bool _IsHeaterCooling;
        private bool _IsHeaterOn;
        private double _OscillationRange;
        private int _Offset;
        private double _TemperatureReadingsMax;
        private double _TemperatureReadingsMin;

        public PowerController(IEventAggregator eventAggregator, TemperatureZoneController controller) : base(eventAggregator)
        {
            _Controller = controller;
        }

        /// <summary>
        /// Resets only the running total. The controller keeps its last offset and the countdown is
        /// untouched, so the next step starts from zero.
        /// </summary>
        internal void ClearOffset()
        {
            _Offset = 0;
        }

        internal void Control(IEnumerable<double> readings)
        {
            if (!_Controller.HeaterConfig.IsControllerEnabled)
            {
                return;
            }

            if (!readings.Any())
            {
                return;
            }

            _IsHeaterOn = GetIsHeaterOn(readings);
            _IsHeaterCooling = GetIsHeaterCooling(readings);
            _TemperatureReadingsMax = readings.Max();
            _TemperatureReadingsMin = readings.Min();
            _OscillationRange = GetOscillationRange();

            // Counted down before the early returns below, so the hold-off runs out even while no
            // rule applies.
            if (_CountDown > 0)
            {
                _CountDown--;
            }

            if (_Controller.IsDefaultSetpointValue)
            {
                return;
            }

            if (_IsHeaterOn)
            {
                return;
            }

            if (_IsHeaterCooling)
            {
                return;
            }

            // With setpoint 100 and readings from 95 to 110, the max is above the setpoint and the
            // min is at or below it. That counts as oscillating if the zone value exceeds 90, and
            // the spread of 15 gives a step of -2.
            if (GetIsOscillating() && _OscillationRange >= 10)
            {
                UpdateOffset(-2);
                return;
            }

            if (GetIsOscillating() && _OscillationRange >= 5)
            {
                UpdateOffset(-1);
                return;
            }

            if (GetIsOscillating() && _OscillationRange < 5)
            {
                return;
            }

            // Every reading must be at least 2 above the setpoint; with setpoint 100 the min must
            // be 102 or more.
            if (AllReadingsAboveSetpoint())
            {
                UpdateOffset(-1);
                return;
            }

            if (AllReadingsBelowSetpoint())
            {
                UpdateOffset(1);
                return;
            }

            // Reached only when the readings neither straddle the setpoint nor sit wholly 2 or
            // more away from it.
            if (_Controller.Value > _Controller.Setpoint && _OscillationRange > 15)
            {
                UpdateOffset(-5);
            }
        }

        private bool AllReadingsAboveSetpoint()
        {
            return _TemperatureReadingsMin >= _Controller.Setpoint + 2;
        }

        private bool AllReadingsBelowSetpoint()
        {
            return _TemperatureReadingsMax <= _Controller.Setpoint - 2;
        }

        private bool GetIsHeaterCooling(IEnumerable<double> value)
        {
            int count = 0;
            foreach (var item in value)
            {
                if (item > _Controller.Setpoint + 10)
                {
                    count++;
                }
            }
            // At least three quarters of the readings must be more than 10 above the setpoint,
            // e.g. 3 of 4. Control stops empty input earlier, so the count here is never zero.
            if ((double)count / value.Count() >= .75)
            {
                return true;
            }
            return false;
        }

        private bool GetIsHeaterOn(IEnumerable<double> value)
        {
            int count = 0;
            foreach (var item in value)
            {
                if (item < _Controller.Setpoint - 10)
                {
                    count++;
                }
            }
            if ((double)count / value.Count() >= .75)
            {
                return true;
            }
            return false;
        }

        private bool GetIsOscillating()
        {
            if (_Controller.Value > _Controller.Setpoint - 10)
            {
                if (_TemperatureReadingsMax > _Controller.Setpoint && _TemperatureReadingsMin <= _Controller.Setpoint)
                {
                    return true;
                }
            }
            return false;
        }

        private double GetOscillationRange()
        {
            return _TemperatureReadingsMax - _TemperatureReadingsMin;
        }

        private void UpdateOffset(int offset)
        {
            // A nonzero countdown drops the step entirely rather than queuing it.
            if (_CountDown != 0)
            {
                return;
            }

            _CountDown = _Controller.TemperatureReadingsSize;
            _Offset = _Offset + offset;
            _Controller.SetHeaterPowerOffset(_Offset);
        }
    }
}
