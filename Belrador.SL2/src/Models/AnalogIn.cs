/*
 * Turns each raw analog reading into a published value, optionally scaled as pressure or voltage,
 * averaged, and passed through formatters set by the caller. SetValue is the single entry point.
 * It keeps the raw number in DAC, converts it, updates AverageValue, FormattedAverageValue and
 * FormattedValue, and then hands the converted value to the calibration base. The IAnalogInConfig
 * setters change the state that SetValue reads, so they take effect on the next reading, not on
 * the one already stored.
 */
using System;
using Belrador.SL2.Interfaces;
using Belrador.SL2.Models.AverageValue;
using Belrador.SL2.Models.Base;
using Belrador.SLX.Events;
using Prism.Events;

namespace Belrador.SL2.Models
{
    internal class AnalogIn : ComponentCalibration<AnalogInEvent, AnalogInEventArgs, double>, IAnalogInConfig
    {
        /// <summary>
        /// When false, the average outputs simply mirror the latest converted reading.
        /// </summary>
        bool _UseAverageReading;
        Func<double, double> _GetFormattedValueFunc;
        Func<double, double> _GetFormattedAverageValueFunc;
        readonly AverageValueHelper _AverageValueHelper = new AverageValueHelper();

        public AnalogIn(IEventAggregator eventAggregator, byte boardNumber, string key, string name, IUnicardCalibrationDefaultValues calDefault, bool virtualComponent = false)
            : base(eventAggregator, boardNumber, key, name, calDefault)
        {
            SetIsVirtualComponent(virtualComponent);
            IsPressureSensor = false;
        }

        internal double DAC { get; private set; }

        public bool IsPressureSensor { get; private set; }
        public bool IsVoltageSensor { get; private set; }

        /// <summary>
        /// Scales against a full scale of 4096 counts: a reading of 2048 with SensorRange 100 gives
        /// 50. SensorRange starts at 0, so every pressure is 0 until SetSensorRange is called.
        /// </summary>
        private double CalculatePressure(double value) => 
            Math.Round((value / 4096) * SensorRange, 4);

        /// <summary>
        /// Divides by 1000 and keeps four decimals, so 2500 becomes 2.5.
        /// </summary>
        private double CalculateVoltage(double value) => Math.Round(value / 1000d, 4);

        public override bool SetValue(double value)
        {
            // The unconverted reading is stored before any scaling, so the raw count stays
            // available whatever mode is active.
            DAC = value;
            double v = value;
            
            // Pressure takes precedence if both flags are true, although the setters below keep
            // them exclusive. With neither flag set, the reading passes through unchanged.
            if (IsPressureSensor)
            {
                v = CalculatePressure(value); 
            }
            else if (IsVoltageSensor)
            {
                v = CalculateVoltage(value); 
            }

            if (_UseAverageReading)
            {
                // The helper accumulates the converted readings, and its AverageValue is what gets
                // published as the average.
                _AverageValueHelper.AddReadingToAverage(v);
                AverageValue.SetValue(_AverageValueHelper.AverageValue);

                // Check if a new format function has been set
                if (_GetFormattedAverageValueFunc != null)
                {
                    FormattedAverageValue.SetValue(_GetFormattedAverageValueFunc(AverageValue.Value));
                }
                else
                {
                    // Without a formatter, the formatted average holds the average itself.
                    FormattedAverageValue.SetValue(AverageValue.Value);
                }
            }
            else
            {
                AverageValue.SetValue(v);
                FormattedAverageValue.SetValue(v);
            }

            // Check if new format function has been set
            if (_GetFormattedValueFunc != null)
            {
                FormattedValue.SetValue(_GetFormattedValueFunc(v));
            }
            else
            {
                FormattedValue.SetValue(v);
            }

            // The base receives the converted value, not the formatted one, and its result is what
            // callers of SetValue get back.
            return base.SetValue(v);
        }

        #region IAnalogInConfig

        public double SensorRange { get; private set; }

        public void SetSensorRange(double value)
        {
            SensorRange = value;
        }

        /// <summary>
        /// Turning one sensor mode on clears the other. Turning it off leaves the other mode as it
        /// was.
        /// </summary>
        public void SetIsPressureSensor(bool value)
        {
            if (value)
            {
                IsVoltageSensor = false;
            }

            IsPressureSensor = value;
        }

        public void SetIsVoltageSensor(bool value)
        {
            if (value)
            {
                IsPressureSensor = false;
            }

            IsVoltageSensor = value;
        }

        // Used to control the filtering on the output. If average readings are enabled 
        // the reading that get's published changes to that of the average value update
        public void EnableAverageReading()
        {
            _UseAverageReading = true;

            // Enable average value updates to be published
            EnableAverageValuePublishing();
        }

        /// <summary>
        /// After this, both average and formatted average publishing are off, and the average
        /// outputs go back to mirroring each reading.
        /// </summary>
        public void DisableAverageReading()
        {
            _UseAverageReading = false;

            // Disable average value updates to be published
            DisableAverageValuePublishing();

            // Disable formatted average value updates to be published
            DisableFormattedAverageValuePublishing();
        }

        public void SetAverageReadingSize(int size)
        {
            _AverageValueHelper.SetAverageReadingSize(size);
        }

        /// <summary>
        /// Passing null restores the default, which publishes the converted value unformatted.
        /// </summary>
        public void SetGetFormattedValueFunc(Func<double, double> getFormattedValueFunc)
        {
            _GetFormattedValueFunc = getFormattedValueFunc;
        }

        public void SetGetFormattedAverageValueFunc(Func<double, double> getFormattedAverageValueFunc)
        {
            _GetFormattedAverageValueFunc = getFormattedAverageValueFunc;
        }

        public void SetDisplayName(string displayName)
        {
            DisplayName.SetValue(displayName);
        }
        #endregion
    }
}
