/*
 * Presents one oven's temperature and setpoint for display. It listens for OvenChangedEvent on a
 * background thread and keeps only events whose ID matches its own. The parameterless constructor
 * fills in sample values for the designer; the runtime constructor stores the ID and subscribes,
 * unless design time is detected.
 */
using TalreBex.Infrastructure.Interfaces;
using Belrador.MVVM.ViewModels.Base;
using Belrador.Modbus.Events;
using Prism.Events;

namespace TalreBex.Models.Instruments.Ovens.Infrastructure.ViewModels
{
    public sealed class E31XXOvenViewModel : SubViewModelBase<OvenChangedEvent, OvenChangedEventArgs>, IE31XXOven
    {
        #region Constructors

        public E31XXOvenViewModel() : base(null, true)
        {
            InitializeForDesignTime();
        }
        public E31XXOvenViewModel(EventAggregator eventAggregator, int id) : base(eventAggregator, false)
        {
            // Returning here leaves Id at 0 and skips the subscription, so the instance never
            // receives updates.
            if (IsDesignTime)
            {
                return;
            }

            Id = id;
            Initialize();
        }

        #endregion Constructors

        #region Properties
        public int Id { get; }
        public double Setpoint
        {
            get => _Setpoint;
            private set => SetProperty(ref _Setpoint, value);
        }
        private double _Setpoint;

        public double Value
        {
            get => _Value;
            private set => SetProperty(ref _Value, value);
        }
        private double _Value;

        /// <summary>
        /// Formatted with N0 in the current culture: Value 123.45 and Setpoint 200 give "123°C
        /// (200°C)".
        /// </summary>
        public string Status => $"{Value.ToString("N0")}°C ({Setpoint.ToString("N0")}°C)";

        #endregion Properties

        #region Methods

        private void Initialize()
        {
            SubscribeToEventAggregator(ThreadOption.BackgroundThread);
        }

        private void InitializeForDesignTime()
        {
            Value = 123.45;
            Setpoint = 200;

            RaisePropertyChanged(nameof(Status));
        }

        protected override void OnChangeCallBack(OvenChangedEventArgs e)
        {
            if (e.Id != Id)
            {
                return;
            }

            // Only the property names "Value" and "Setpoint" are applied; any other name changes
            // nothing but still raises a Status change.
            if (e.PropertyName == nameof(Value))
            {
                Value = e.Value;
            }
            else if (e.PropertyName == nameof(Setpoint))
            {
                Setpoint = e.Value;
            }

            // Status is computed rather than stored, so it has to be raised explicitly for
            // bindings to see new Value or Setpoint figures.
            RaisePropertyChanged(nameof(Status));
        }
        #endregion Methods
    }
}
