/*
 * Bindable view of one temperature zone that turns the measured Value into display text.
 * AdjustedValue snaps the reading to the active setpoint (the alias when that is enabled) whenever
 * the reading lies within the variance, and Status combines that result with the setpoint text.
 * Both are computed, so each setter that feeds them raises change notices for them, as does a
 * handler on the item's own PropertyChanged for Value. Setters are internal. Controller,
 * SetDisplayName and GetCalibration throw NotSupportedException.
 */
using Belrador.SL2.Interfaces;
using Belrador.SL2.Models;
using Belrador.SL2.Models.Base;
using Prism.Events;
using Prism.Mvvm;
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;

namespace Belrador.SL2.Models
{
    [DebuggerStepThrough]
    public class TemperatureZoneItem : BindableCalibrationItem<double>, ITemperatureZone<double>
    {
        /// <summary>
        /// Half-width of the band around the setpoint inside which AdjustedValue reports the
        /// setpoint itself. It defaults to 1.
        /// </summary>
        private readonly double _PlusOrMinusVariance;

        byte _HeaterMax;
        bool _IsSafetyTripped;
        double _Setpoint;
        double _SetpointAlias;
        bool _IsSetpointAliasEnabled;
        byte _HeaterPower;
        private bool _Disposed;
        private string _SafetyMessage;

        /// <param name="plusOrMinusVariance">+/- allowed deviasion from target temperature.</param>
        public TemperatureZoneItem(IEventAggregator eventAggregator, string name, double plusOrMinusVariance = 1) : base(eventAggregator, name)
        {
            _PlusOrMinusVariance = plusOrMinusVariance;
            // Listens to the item's own PropertyChanged, so Value changes raised by the base also
            // refresh Status and AdjustedValue.
            SubscribeToEvents();
        }

        #region Properties

        public ITemperatureZoneController<double> Controller => throw new NotSupportedException();

        public byte HeaterMax
        {
            get => _HeaterMax;
            internal set => SetProperty(ref _HeaterMax, value, nameof(HeaterMax));
        }

        public byte HeaterPower
        {
            get => _HeaterPower;
            internal set
            {
                // HeaterPowerPercent is notified even when the power value did not change.
                SetProperty(ref _HeaterPower, value, nameof(HeaterPower));
                RaisePropertyChanged(nameof(HeaterPowerPercent));
            }
        }

        public bool IsSafetyTripped
        {
            get => _IsSafetyTripped;
            internal set => SetProperty(ref _IsSafetyTripped, value, nameof(IsSafetyTripped));
        }

        public double Setpoint
        {
            get => _Setpoint;
            internal set
            {
                if (SetProperty(ref _Setpoint, value, nameof(Setpoint)))
                {
                    RaisePropertyChanged(nameof(Status));
                    RaisePropertyChanged(nameof(AdjustedValue));
                }
            }
        }

        public string Status
        {
            get
            {
                // The OFF check uses Setpoint even when the alias is shown, so a Setpoint of -220
                // always displays OFF. Otherwise, with an adjusted value of 102 and a setpoint of
                // 100, the text is "102 (100)". N0 formatting follows the current culture.
                var setpointForDisplay = Setpoint;
                var setpointStr = Setpoint.ToString("N0");
                if (IsSetpointAliasEnabled)
                {
                    setpointStr = SetpointAlias.ToString("N0");
                }
                if (setpointForDisplay == -220)
                {
                    setpointStr = "OFF";
                }
                return string.Format("{0} ({1})", AdjustedValue.ToString("N0"), setpointStr);
            }
        }

        public double AdjustedValue => GetClampedValue();

        public bool IsSetpointAliasEnabled
        {
            get => _IsSetpointAliasEnabled;
            internal set
            {
                if (SetProperty(ref _IsSetpointAliasEnabled, value, nameof(IsSetpointAliasEnabled)))
                {
                    RaisePropertyChanged(nameof(Status));
                    RaisePropertyChanged(nameof(AdjustedValue));
                }
            }
        }

        public void SetDisplayName(string displayName)
        {
            throw new NotSupportedException();
        }

        public ICalibration<double> GetCalibration()
        {
            throw new NotSupportedException();
        }

        public double SetpointAlias
        {
            get => _SetpointAlias;
            internal set
            {
                if (SetProperty(ref _SetpointAlias, value, nameof(SetpointAlias)))
                {
                    RaisePropertyChanged(nameof(Status));
                    RaisePropertyChanged(nameof(AdjustedValue));
                }
            }
        }

        /// <summary>
        /// Returns a fraction of full scale, not a percentage: 128 gives 128 / 255 ≈ 0.502, which
        /// rounds to 0.5.
        /// </summary>
        public double HeaterPowerPercent => Math.Round(HeaterPower / 255d, 2);

        public string SafetyMessage
        {
            get => _SafetyMessage;
            internal set => SetProperty(ref _SafetyMessage, value, nameof(SafetyMessage));
        }

        #endregion 

        #region Event Handlers
        
        private void SubscribeToEvents()
        {
            PropertyChanged += TemperatureZoneItem_PropertyChanged;
        }

        private void TemperatureZoneItem_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == nameof(Value))
            {
                RaisePropertyChanged(nameof(Status));
                RaisePropertyChanged(nameof(AdjustedValue));
            }
        }

        private void UnsubscribeFromEvents()
        {
            PropertyChanged -= TemperatureZoneItem_PropertyChanged;
        }

        #endregion 

        /// <summary>
        /// With setpoint 100 and variance 1, a reading of 100.6 returns 100, 103 returns 102, and
        /// 97 returns 98. The result is therefore never further than the variance from the reading.
        /// </summary>
        double GetClampedValue()
        {
            double setpointForClampedValue = Setpoint;

            if (IsSetpointAliasEnabled)
            {
                setpointForClampedValue = SetpointAlias;
            }

            var delta = Math.Abs(setpointForClampedValue - Value);
            if (delta <= _PlusOrMinusVariance)
            {
                return setpointForClampedValue;
            }
            if (Value > setpointForClampedValue)
            {
                return (Value - _PlusOrMinusVariance);
            }
            return (Value + _PlusOrMinusVariance);
        }

        #region Dispose

        ~TemperatureZoneItem()
        {
            Dispose(false);
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Only the self-subscription is released. The finalizer path just sets the flag, and
        /// repeat calls return at once.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (_Disposed)
            {
                return;
            }

            if (disposing)
            {
                // Managed resources
                UnsubscribeFromEvents();
            }

            _Disposed = true;
        }

        #endregion // Dispose
    }
}
