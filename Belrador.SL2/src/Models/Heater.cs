/*
 * Models a board heater whose double Value is treated as its setpoint, with child components for
 * maximum, power, setpoint alias and alias enable built from the same board, key and name. The
 * heater listens to its own PropertyChanged and to HeaterMax's, turning changes of Value into the
 * internal SetpointChanged and HeaterMaxChanged events. Controller gains come from a replaceable
 * HeaterConfig, and Dispose unhooks both listeners.
 */
using Belrador.Common.Functions.Converters;
using Belrador.SL2.Handlers;
using Belrador.SL2.Models.Base;
using Belrador.SLX.Events;
using Prism.Events;
using System.ComponentModel;
using Belrador.SL2.Interfaces;

namespace Belrador.SL2.Models
{
    internal sealed class Heater : UnicardComponent<HeaterEvent, HeaterEventArgs, double>, IComponentSetValue<bool>, IHeaterConfig
    {
        private HeaterConfig _HeaterConfig;

        public Heater(IEventAggregator eventAggregator, byte boardNumber, string key, string name) :
           base(eventAggregator, boardNumber, key, name)
        {
            _HeaterConfig = new HeaterConfig(false, 300, 50, 5);
            HeaterMax = new HeaterMax(eventAggregator, boardNumber, key, name);
            HeaterPower = new HeaterPower(eventAggregator, boardNumber, key, name);
            SetpointAlias = new SetpointAlias(eventAggregator, boardNumber, key, name);
            SetpointAliasEnable = new SetpointAliasEnable(eventAggregator, boardNumber, key, name);

            // This self-subscription is what turns Value changes into SetpointChanged. Dispose
            // removes it along with the HeaterMax handler, so each subscription here must stay
            // paired with its removal there.
            PropertyChanged += Setpoint_PropertyChanged;
            HeaterMax.PropertyChanged += HeaterMax_PropertyChanged;
        }

        internal event HeaterMaxChangedEventHandler HeaterMaxChanged;
        internal event HeaterSetpointChangedEventHandler SetpointChanged;

        public double C1 { get => _HeaterConfig.C1; }
        public double C2 { get => _HeaterConfig.C2; }
        public double C3 { get => _HeaterConfig.C3; }
        /// <summary>
        /// The proportional, integral and derivative gains are aliases of C1, C2 and C3, so
        /// replacing the config changes both sets at once.
        /// </summary>
        public double GainProportional { get => C1; }
        public double GainIntegral { get => C2; }
        public double GainDerivative { get => C3; }
        public HeaterMax HeaterMax { get; }
        public HeaterPower HeaterPower { get; }
        public int HeaterPowerOffset { get; private set; }
        public bool IsControllerEnabled { get => _HeaterConfig.IsControllerEnabled; }
        public SetpointAlias SetpointAlias { get; }
        public SetpointAliasEnable SetpointAliasEnable { get; }
        bool IComponentValue<bool>.Value { get => ConvertTo.DoubleToBool(Value); }
        internal IHeaterConfig HeaterConfig { get => _HeaterConfig; }
        internal double HeaterVT1 { get; set; }
        internal double HeaterVT2 { get; set; }

        /// <summary>
        /// Publishing is switched for the heater and all four child components together, so setting
        /// it through this method keeps them in step.
        /// </summary>
        public override void SetCanPublishEvents(bool value)
        {
            base.SetCanPublishEvents(value);
            HeaterMax.SetCanPublishEvents(value);
            HeaterPower.SetCanPublishEvents(value);
            SetpointAlias.SetCanPublishEvents(value);
            SetpointAliasEnable.SetCanPublishEvents(value);
        }

        bool IComponentSetValue<bool>.SetValue(bool value)
        {
            var ret = SetValue(ConvertTo.BoolToDouble(value));
            // The SolenoidEvent carries the stored value read back as a bool and is sent only when
            // the write succeeded and CanPublishEvents is on.
            if (ret && CanPublishEvents)
                EventAggregator?.GetEvent<SolenoidEvent>().Publish(new SolenoidEventArgs(ConvertTo.DoubleToBool(Value), BoardNumber, Name, Key));
            return ret;
        }

        internal void SetHeaterConfig(HeaterConfig value)
        {
            // The config is replaced by reference. The C1 to C3 and IsControllerEnabled getters
            // read through it on each call, so they reflect the new config immediately.
            _HeaterConfig = value;
        }

        internal void SetHeaterPowerOffset(int value)
        {
            HeaterPowerOffset = value;
        }

        private void HeaterMax_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == nameof(Value))
                RaiseHeaterMaxChanged();
        }

        private void RaiseHeaterMaxChanged()
        {
            HeaterMaxChanged?.Invoke(this, HeaterMax.Value);
        }

        private void RaiseSetpointChanged()
        {
            SetpointChanged?.Invoke(this, Value);
        }
        
        private void Setpoint_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == nameof(Value))
                RaiseSetpointChanged();
        }

        private bool _Disposed;
        protected override void Dispose(bool disposing)
        {
            // The guard makes repeat calls skip the unhooking, while base.Dispose still runs on
            // every call so the base applies its own handling.
            if (!_Disposed)
            {
                if (disposing)
                {
                    PropertyChanged -= Setpoint_PropertyChanged;
                    HeaterMax.PropertyChanged -= HeaterMax_PropertyChanged;
                }

                _Disposed = true;
            }
            base.Dispose(disposing);
        }
    }
}
