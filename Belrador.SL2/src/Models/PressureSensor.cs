/*
 * Turns raw pressure readings into a scaled value and keeps its raw, averaged and formatted
 * companions current on every SetValue. A reading is scaled by the linear range formula or a
 * custom function, or passed through unscaled in DAC mode. It is then fed to the averaging helper
 * when averaging is on, and finally stored through the calibration base. The configuration methods
 * switch these modes, and each change applies from the next reading.
 */
using Belrador.SL2.Interfaces;
using Belrador.SL2.Models.AverageValue;
using Belrador.SL2.Models.Base;
using Prism.Events;
using Belrador.SLX.Events;
using System;

namespace Belrador.SL2.Models
{
    internal class PressureSensor : ComponentCalibration<PressureSensorEvent, PressureSensorEventArgs, double>, IPressureSensorConfig
    {
        private readonly AverageValueHelper _AverageValueHelper = new AverageValueHelper();
        private bool _UseAverageReading;
        private Func<double, double> _CustomCalculate;
        private bool _UseCustomCalculate;
        private Func<double, double> _GetFormattedValueFunc;
        private Func<double, double> _GetFormattedAverageValueFunc;

        public PressureSensor(IEventAggregator eventAggregator, byte boardNumber, string key, string name, IUnicardCalibrationDefaultValues calDefault,
            bool virtualComponent = false) :
            base(eventAggregator, boardNumber, key, name, calDefault)
        {
            SetIsVirtualComponent(virtualComponent);
            // Setting a range of 50 also leaves custom calculation off, so a new sensor starts on
            // the linear formula.
            SetSensorRange(50);
        }

        internal double DAC { get; private set; }

        private double Calculate(double value)
        {
            if (_UseCustomCalculate)
                return _CustomCalculate.Invoke(value);
            // The reading is taken as a fraction of 4096, scaled by the range and rounded to 4
            // places: 2048 with a range of 50 gives 25.
            return Math.Round((value / 4096) * SensorRange, 4);
        }

        public override bool SetValue(double value)
        {
            // DAC always records the unscaled input, whatever mode is active.
            DAC = value;
            double newValue = Calculate(value);
            // Calculate has already run at this point, so in DAC mode a custom function is still
            // invoked but its result is replaced by the raw input.
            if (IsDACValue)
                newValue = value;
            // With averaging on, each reading goes into the rolling average. The formatted average
            // is the formatter applied to the average, or the average itself when none is set.
            if (_UseAverageReading)
            {
                _AverageValueHelper.AddReadingToAverage(newValue);
                AverageValue.SetValue(_AverageValueHelper.AverageValue);
                if (_GetFormattedAverageValueFunc != null)
                    FormattedAverageValue.SetValue(_GetFormattedAverageValueFunc.Invoke(AverageValue.Value));
                else
                    FormattedAverageValue.SetValue(AverageValue.Value);
            }
            else
            {
                // Without averaging, both average outputs simply mirror the current scaled
                // reading, with no formatter applied.
                AverageValue.SetValue(newValue);
                FormattedAverageValue.SetValue(newValue);
            }

            if (_GetFormattedValueFunc != null)
                FormattedValue.SetValue(_GetFormattedValueFunc.Invoke(newValue));
            else
                FormattedValue.SetValue(newValue);

            return base.SetValue(newValue);
        }

        /// <summary>
        /// Function to override the Calculate function.  NULL will disable this feature.
        /// </summary>
        /// <param name="customCalculate"></param>
        public void SetCustomCalculate(Func<double, double> customCalculate)
        {
            if (customCalculate == null)
            {
                _UseCustomCalculate = false;
                // The flag is cleared before throwing, so a null call leaves the sensor on the
                // range formula even though the exception propagates.
                throw new ArgumentNullException("customCalculate", "calculate function cannot be null");
            }
            _CustomCalculate = customCalculate;
            _UseCustomCalculate = true;
        }

        public double SensorRange { get; private set; }

        public void SetSensorRange(double value)
        {
            SensorRange = value;
            // Setting a range also drops any custom function, so calling this after
            // SetCustomCalculate reverts to the linear formula.
            _UseCustomCalculate = false;
        }

        public bool IsDACValue { get; private set; }

        public void UseDacValue(bool value)
        {
            IsDACValue = value;
        }

        public void EnableAverageReading()
        {
            _UseAverageReading = true;
            // Only average publishing is enabled here, while DisableAverageReading also turns off
            // formatted average publishing.
            EnableAverageValuePublishing();
        }

        public void DisableAverageReading()
        {
            _UseAverageReading = false;
            DisableAverageValuePublishing();
            DisableFormattedAverageValuePublishing();
        }

        public void SetAverageReadingSize(int size)
        {
            _AverageValueHelper.SetAverageReadingSize(size);
        }

        public void SetGetFormattedValueFunc(Func<double, double> getFormattedValueFunc)
        {
            // Passing null restores the pass-through, where FormattedValue equals the scaled
            // reading.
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
    }
}
