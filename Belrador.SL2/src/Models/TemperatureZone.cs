/*
 * Temperature zone built from a thermocouple, a heater and a controller that also reports safety
 * trips. Value is the thermocouple reading. SetValue stores the rounded reading, keeps a
 * two-decimal raw copy and runs one controller step. Events, display name, calibration gain and
 * zero, and publishing switches are forwarded to the thermocouple or heater. The zone also
 * supplies the VT, C, max and setpoint values read through IBitBdn.
 */
using Belrador.SL2.Controllers.TemperatureZones;
using Belrador.SL2.Enums;
using Belrador.SL2.Events;
using Belrador.SL2.Handlers;
using Belrador.SL2.Interfaces;
using Belrador.SL2.Models.Base;
using Belrador.SL2.PID;
using Belrador.SL2.Models.Serializable;
using Belrador.SLX.Events;
using Prism.Events;
using System;

namespace Belrador.SL2.Models
{
    internal class TemperatureZone : UnicardComponent<TemperatureZoneEvent, TemperatureZoneEventArgs, double>,
        ITemperatureZone<double>, ITemperatureZone<bool>, ITemperatureZoneConfig, IBitBdn, ISafetyTripListener
    {
        private readonly TemperatureZoneController _Controller;
        private readonly Heater _Heater;
        private readonly ThermoCouple _ThermoCouple;
        private readonly INotifySafetyTripped _SafetyTrip;
        private readonly ISafetyTripInfo _Safety;
        private bool _Disposed;
        private readonly PWMLookUpTable _PWMLookUp = new PWMLookUpTable();

        public TemperatureZone(IEventAggregator eventAggregator, byte boardNumber, string key, string name,
            IUnicardCalibrationDefaultValues calDefault, bool virtualComponent = false) : base(eventAggregator,
            boardNumber, key, name)
        {
            SetIsVirtualComponent(virtualComponent);

            _ThermoCouple = new ThermoCouple(eventAggregator, boardNumber, key, name, calDefault);
            _Heater = new Heater(eventAggregator, boardNumber, key, name);
            // The controller gets the same heater and thermocouple instances, so settings made
            // through this zone and control done by the controller act on shared objects.
            _Controller = new TemperatureZoneController(eventAggregator, BoardNumber, Name, _Heater, _ThermoCouple);
            // One controller object serves as controller, safety info and safety trip notifier;
            // the explicit SafetyTripped event forwards subscriptions to it.
            _Safety = _Controller;
            _SafetyTrip = _Controller;
        }

        /// <summary>
        /// Subscriptions are forwarded, so handlers are held by the heater or thermocouple rather
        /// than by this zone.
        /// </summary>
        internal event HeaterMaxChangedEventHandler HeaterMaxChanged
        {
            add => _Heater.HeaterMaxChanged += value;
            remove => _Heater.HeaterMaxChanged -= value;
        }

        internal event ThermoCoupleChangedEventHandler ThermoCoupleChanged
        {
            add => _ThermoCouple.ThermoCoupleChanged += value;
            remove => _ThermoCouple.ThermoCoupleChanged -= value;
        }

        internal event HeaterSetpointChangedEventHandler SetpointChanged
        {
            add => _Heater.SetpointChanged += value;
            remove => _Heater.SetpointChanged -= value;
        }

        event EventHandler<SafetyEventArgs>
            INotifySafetyTripped.SafetyTripped
        {
            add => _SafetyTrip.SafetyTripped += value;
            remove => _SafetyTrip.SafetyTripped -= value;
        }

        /// <summary>
        /// Publishing counts as enabled only when both the thermocouple and the heater publish,
        /// whatever the zone's own flag is.
        /// </summary>
        public override bool CanPublishEvents => _ThermoCouple.CanPublishEvents && _Heater.CanPublishEvents;

        public ITemperatureZoneController<double> Controller => _Controller;

        public PidController PID => _Controller.PID;

        IComponentValue<double> ICalibration<double>.AverageValue => AverageValue;

        IComponentValue<double> ICalibration<double>.FormattedValue => FormattedValue;

        IComponentValue<double> ICalibration<double>.FormattedAverageValue => FormattedAverageValue;

        public bool IsSafetyEnabled => _Controller.IsSafetyEnabled;
        public byte HeaterMax => _Heater.HeaterMax.Value;
        public byte HeaterPower => _Heater.HeaterPower.Value;
        public int HeaterPowerOffset => _Heater.HeaterPowerOffset;
        public bool IsSafetyTripped => _Safety.IsSafetyTripped;
        public string SafetyMessage => _Safety.SafetyMessage;
        public bool IsSetpointAliasEnabled => _Controller.IsSetpointAliasEnabled;

        public double Setpoint => _Heater.Value;

        /// <summary>
        /// Through the bool view both Setpoint and Value come from the heater's boolean value,
        /// while the double view takes the setpoint from the heater and Value from the
        /// thermocouple.
        /// </summary>
        bool ITemperatureZoneReadOnly<bool>.Setpoint => ((IComponentValue<bool>)_Heater).Value;

        public double SetpointAlias => _Controller.SetpointAlias;

        public string Status
        {
            get
            {
                // Example: a reading of 182.4 with setpoint 200 gives "182 (200)". With the alias
                // enabled the alias is shown instead. A setpoint of exactly -220 shows "OFF" even
                // with the alias enabled, because that check uses the real setpoint.
                var setpoint = Setpoint;

                var setpointString = Setpoint.ToString("N0");
                if (IsSetpointAliasEnabled)
                    setpointString = SetpointAlias.ToString("N0");

                if (setpoint == -220.0)
                    setpointString = "OFF";

                return $"{Value.ToString("N0")} ({setpointString})";
            }
        }

        public TemperatureZoneTypes TemperatureZoneType
        {
            get => _Controller.TemperatureZoneType;
            internal set => _Controller.TemperatureZoneType = value;
        }

        bool IComponentValue<bool>.Value => ((IComponentValue<bool>)_Heater).Value;

        public override double Value => _ThermoCouple.Value;

        internal double RawValue { get; private set; }

        internal IHeaterConfig HeaterConfig => _Heater.HeaterConfig;

        internal double HeaterVT1
        {
            get => _Heater.HeaterVT1;
            set => _Heater.HeaterVT1 = value;
        }

        internal double HeaterVT2
        {
            get => _Heater.HeaterVT2;
            set => _Heater.HeaterVT2 = value;
        }

        public override void Refresh()
        {
            base.Refresh();
            _Controller.Refresh();
        }

        public void SetDisplayName(string displayName)
        {
            DisplayName.SetValue(displayName);
            _ThermoCouple.DisplayName.SetValue(displayName);
        }

        public override void SetCanPublishEvents(bool value)
        {
            // The parts are switched too, and CanPublishEvents reads only those two.
            base.SetCanPublishEvents(value);
            _ThermoCouple.SetCanPublishEvents(value);
            _Heater.SetCanPublishEvents(value);
        }

        public void SetHeaterConfig(HeaterConfig value)
        {
            _Heater.SetHeaterConfig(value);
        }

        public void SetPIDConfig(PidConfig value)
        {
            _Controller.SetPIDConfig(value);
        }

        public void SetSafetyConfig(SafetyConfig value)
        {
            _Controller.SetSafetyConfig(value);
        }

        public void SetTemperatureZoneType(TemperatureZoneTypes value)
        {
            TemperatureZoneType = value;
        }

        /// <summary>
        /// Heater power as a fraction of 255, rounded to two places; for example 128 gives 0.5.
        /// </summary>
        public double HeaterPowerPercent => Math.Round(HeaterPower / 255.0, 2);

        public override bool SetValue(double value)
        {
            // Example: 182.46 is stored in the thermocouple as 182 and as RawValue 182.46. The
            // controller runs even when the rounded value is unchanged, but property change is
            // raised only on a change.
            var changed = _ThermoCouple.SetValue(Math.Round(value, 0));
            RawValue = Math.Round(value, 2);
            _Controller.Control();
            if (changed)
                RaisePropertyChanged(nameof(Value));
            return changed;
        }

        public ICalibration<double> GetCalibration()
        {
            return _ThermoCouple;
        }

        /// <summary>
        /// Snapshot of the current display name, gain and zero, read through the overridden
        /// properties, so all three come from the thermocouple.
        /// </summary>
        internal CalibrationItem GetCalibrationItem()
        {
            return new CalibrationItem {
                Key = Key, DisplayName = DisplayName.Value, BoardNumber = BoardNumber, Gain = Gain.Value, Zero = Zero.Value
            };
        }

        internal bool SetHeaterPower(byte value)
        {
            return _Heater.HeaterPower.SetValue(value);
        }

        internal void SetHeaterPowerOffset(byte value)
        {
            _Heater.SetHeaterPowerOffset(value);
        }

        public override IComponentSetValue<string> DisplayName => _ThermoCouple.DisplayName;

        /// <summary>
        /// Virtual so a subclass can return its own gain or zero item; by default both are the
        /// thermocouple's calibration items.
        /// </summary>
        public virtual ICalibrationItem<int> Gain => _ThermoCouple.Gain;

        public virtual ICalibrationItem<int> Zero => _ThermoCouple.Zero;

        #region IBitBdn Stuff

        /// <summary>
        /// These explicit members give the BitBdn calculation the heater's VT and C values, its
        /// max, the thermocouple reading and the heater setpoint.
        /// </summary>
        double IBitBdn.VT1 => HeaterVT1;

        double IBitBdn.VT2 => HeaterVT2;

        double IBitBdn.C1 => HeaterConfig.C1;

        double IBitBdn.C2 => HeaterConfig.C2;

        double IBitBdn.C3 => HeaterConfig.C3;

        byte IBitBdn.HeaterMax => HeaterMax;

        double IBitBdn.Actual => Value;

        double IBitBdn.Setpoint => Setpoint;

        #endregion

        ITemperatureZoneController<bool> ITemperatureZone<bool>.Controller => _Controller;

        protected override void Dispose(bool disposing)
        {
            // The parts are disposed only once, but the base dispose runs on every call.
            if (!_Disposed)
            {
                if (disposing)
                {
                    _ThermoCouple?.Dispose();
                    _Heater?.Dispose();
                }

                _Disposed = true;
            }

            base.Dispose(disposing);
        }
    }
}
