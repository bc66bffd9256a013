/*
 * Gain calibration value paired with a separately stored setpoint. The setpoint is edited on its
 * own and becomes the applied Value only when ApplySetpoint runs, while LoadSetpoint copies the
 * applied value back into the setpoint. SetpointWillChangeValue shows whether applying would
 * change anything.
 */
using Belrador.SL2.Models.Base;
using Belrador.SLX.Events;
using Prism.Events;

namespace Belrador.SL2.Models
{
    internal class GainSetpoint : ComponentValue<GainSetpointChangedEvent, GainSetpointChangedEventArgs, int>,
        IComponentSetValue<int>, ICalibrationItem<int>
    {
        private readonly Setpoint _Setpoint;

        public GainSetpoint(IEventAggregator eventAggregator, byte boardNumber, string key, string name) : base(
            eventAggregator, boardNumber, key, name)
        {
            // The default is applied before the setpoint component exists and before event
            // publishing is turned on.
            SetValue(1200);
            _Setpoint = new Setpoint(eventAggregator, boardNumber, key, name);
            SetCanPublishEvents(true);
        }

        public int Setpoint
        {
            get => _Setpoint.Value;
            set
            {
                // Property change and the gain event are raised only when the stored setpoint
                // actually changes.
                if (!_Setpoint.SetValue(value))
                    return;
                RaisePropertyChanged(nameof(Setpoint));
                RaiseEvent(new GainSetpointChangedEventArgs(value, BoardNumber, Name, Key));
            }
        }

        public void SetSetpointToDefaultValue()
        {
            Setpoint = 1200;
        }

        public bool SetpointWillChangeValue => !(Setpoint == Value);

        public void ApplySetpoint()
        {
            SetValue(_Setpoint.Value);
        }

        public void LoadSetpoint()
        {
            Setpoint = Value;
        }

        /// <summary>
        /// Applies the default of 1200 and reloads the setpoint from it. Returns whether the
        /// applied value changed.
        /// </summary>
        public bool SetToDefaultValue()
        {
            var ret = SetValue(1200);
            LoadSetpoint();
            return ret;
        }
    }
}
