/*
 * Keeps the zero setpoint as two values: the applied one is this component's Value, and a pending
 * one lives in an inner Setpoint. Callers edit Setpoint and compare it using
 * SetpointWillChangeValue. ApplySetpoint copies pending to applied, and LoadSetpoint copies
 * applied back to pending.
 */
using System.Diagnostics;
using Belrador.SL2.Models.Base;
using Belrador.SLX.Events;
using Prism.Events;

namespace Belrador.SL2.Models
{
    [DebuggerStepThrough]
    internal class ZeroSetpoint : ComponentValue<ZeroSetpointChangedEvent, ZeroSetpointChangedEventArgs, int>, ICalibrationItem<int>
    {
        readonly Setpoint _Setpoint;

        public ZeroSetpoint(IEventAggregator eventAggregator, byte boardNumber, string key, string name) : base(eventAggregator, boardNumber, key, name)
        {
            // The default of 180 is stored before event publishing is turned on.
            SetValue(180);
            _Setpoint = new Setpoint(eventAggregator, boardNumber, key, name);
            SetCanPublishEvents(true);
        }

        public void SetSetpointToDefaultValue()
        {
            Setpoint = 180;
        }

        public int Setpoint
        {
            get => _Setpoint.Value;
            set
            {
                // The property change and ZeroSetpointChanged event fire only when the inner
                // component returns true for the new value.
                if (_Setpoint.SetValue(value))
                {
                    RaisePropertyChanged("Setpoint");
                    RaiseEvent(new ZeroSetpointChangedEventArgs(value, BoardNumber, Name, Key));
                }
            }
        }

        public bool SetpointWillChangeValue => Setpoint != Value;

        public void ApplySetpoint()
        {
            SetValue(_Setpoint.Value);
        }

        public void LoadSetpoint()
        {
            Setpoint = Value;
        }

        /// <summary>
        /// Applies the default of 180 and reloads the pending setpoint from it. The result is true
        /// when the applied value changed.
        /// </summary>
        public bool SetToDefaultValue()
        {
            bool returnValue = SetValue(180);
            LoadSetpoint();
            return returnValue;
        }
    }
}
