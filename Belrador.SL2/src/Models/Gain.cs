/*
 * Keeps an integer calibration value plus a separate staged setpoint held in its own Setpoint
 * component. Callers edit Setpoint and check SetpointWillChangeValue; ApplySetpoint then copies
 * the setpoint into the live Value, and LoadSetpoint copies the other way. For example, with a
 * default of 100 and Setpoint set to 120, SetpointWillChangeValue stays true until ApplySetpoint
 * runs.
 */
using Belrador.SL2.Models.Base;
using Prism.Events;
using Belrador.SLX.Events;

namespace Belrador.SL2.Models
{
    internal class Gain : ComponentValue<GainEvent, GainEventArgs, int>, ICalibrationItem<int>
    {
        private readonly Setpoint _Setpoint;
        private readonly int _DefaultValue;

        public Gain(IEventAggregator eventAggregator, byte boardNumber, string key, string name, int defaultValue) :
            base(eventAggregator, boardNumber, key, name)
        {
            _Setpoint = new Setpoint(eventAggregator, boardNumber, key, name);
            SetCanPublishEvents(true);
            _DefaultValue = defaultValue;
            SetToDefaultValue();
        }

        public int Setpoint
        {
            get => _Setpoint.Value;
            set
            {
                if (_Setpoint.SetValue(value))
                    RaisePropertyChanged(nameof(Setpoint));
            }
        }

        public bool SetpointWillChangeValue { get => !(Setpoint == Value); }

        public void ApplySetpoint()
        {
            SetValue(_Setpoint.Value);
        }

        public void LoadSetpoint()
        {
            Setpoint = Value;
        }

        public void SetSetpointToDefaultValue()
        {
            Setpoint = _DefaultValue;
        }

        public bool SetToDefaultValue()
        {
            // The live value is reset first and then copied into the setpoint, so both end up
            // matching; the return value reports only the live value's change.
            var ret = SetValue(_DefaultValue);
            LoadSetpoint();
            return ret;
        }
    }
}
