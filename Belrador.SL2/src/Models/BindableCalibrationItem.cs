/*
 * Holds one named calibration entry for binding: a Value plus child components for display name,
 * averages, formatted values, raw value, gain and zero. Every child is created with board number 0
 * and the entry name as both key and name. The owner writes children through the
 * IComponentSetValue-typed properties. The ICalibration and IComponentRawValue views expose the
 * same objects read-only as IComponentValue<double>.
 */
using Belrador.MVVM.Models;
using Belrador.SL2.Models.AverageValue;
using Belrador.SL2.Models.Base;
using Belrador.SL2.Models.FormattedValue;
using Prism.Events;
using Prism.Mvvm;

namespace Belrador.SL2.Models
{
    public class BindableCalibrationItem<TValue> : BindableBase, ICalibration<TValue>, IComponentRawValue<TValue>, IRefreshable
    {
        public BindableCalibrationItem(IEventAggregator eventAggregator, string name)
        {
            Name = name;
            DisplayName = new DisplayName(eventAggregator, 0, name, name);

            AverageValue = new AverageValueComponent(eventAggregator, 0, name, name);
            FormattedValue = new FormattedValueComponent(eventAggregator, 0, name, name);
            FormattedAverageValue = new FormattedAverageValueComponent(eventAggregator, 0, name, name);

            Gain = new GainSetpoint(eventAggregator, 0, name, name);
            Zero = new ZeroSetpoint(eventAggregator, 0, name, name);

            RawValue = new RawValueComponent(eventAggregator, 0, name, name);
        }
        public string Name { get; private set; }
        public IComponentSetValue<string> DisplayName { get; private set; }
        public IComponentSetValue<double> AverageValue { get; }
        public IComponentSetValue<double> FormattedValue { get; }
        public IComponentSetValue<double> FormattedAverageValue { get; }
        public IComponentSetValue<double> RawValue { get; }
        public ICalibrationItem<int> Gain { get; }
        public ICalibrationItem<int> Zero { get; }
        /// <summary>
        /// These explicit implementations return the same instances as the public properties, so a
        /// value written through one view is seen through the other.
        /// </summary>
        IComponentValue<double> ICalibration<TValue>.AverageValue => AverageValue;
        IComponentValue<double> ICalibration<TValue>.FormattedValue => FormattedValue;
        IComponentValue<double> ICalibration<TValue>.FormattedAverageValue => FormattedAverageValue;
        IComponentValue<double> IComponentRawValue<TValue>.RawValue => RawValue;

        private TValue _Value;
        public TValue Value
        {
            get => _Value;
            // SetProperty from Prism's BindableBase stores the value and raises PropertyChanged
            // only when it differs from the current one.
            internal set => SetProperty(ref _Value, value);
        }

        public void Refresh()
        {
        }
    }
}
