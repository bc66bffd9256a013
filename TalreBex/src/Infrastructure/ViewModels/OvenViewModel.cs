using Belrador.Modbus.Events;
using Belrador.MVVM.ViewModels.Base;
using TalreBex.Infrastructure.Interfaces;
using Prism.Events;

namespace TalreBex.Infrastructure.ViewModels
{
    /// <summary>
    /// A single oven; it shares one event stream with the other ovens and reacts only to events
    /// carrying its own Id.
    /// </summary>
    public class OvenViewModel : SubViewModelBase<OvenChangedEvent, OvenChangedEventArgs>, IE31XXOven
    {
        private double _Value;

        /// <summary>
        /// Gets the value.
        /// </summary>
        /// <value>
        /// The value.
        /// </value>
        public double Value
        {
            get { return _Value; }
            private set { SetProperty(ref _Value, value); }
        }

        private double _Setpoint;

        /// <summary>
        /// Gets the setpoint.
        /// </summary>
        /// <value>
        /// The setpoint.
        /// </value>
        public double Setpoint
        {
            get { return _Setpoint; }
            private set { SetProperty(ref _Setpoint, value); }
        }

        /// <summary>
        /// Gets the identifier.
        /// </summary>
        /// <value>
        /// The identifier.
        /// </value>
        public int Id { get; private set; }

        private bool _IsCommunicating;

        /// <summary>
        /// Gets a value indicating whether this instance is communicating.
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance is communicating; otherwise, <c>false</c>.
        /// </value>
        public bool IsCommunicating
        {
            get { return _IsCommunicating; }
            private set { SetProperty(ref _IsCommunicating, value); }
        }

        /// <summary>
        /// Gets the display data.
        /// </summary>
        /// <value>
        /// The display data.
        /// </value>
        public string DisplayData => $@"{Value.ToString(@"N0")}({Setpoint.ToString(@"N0")})";

        public OvenViewModel()
            : base(null, true)
        {
            InitializeForDesignTime();
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="OvenViewModel"/> class.
        /// </summary>
        internal OvenViewModel(IEventAggregator eventAggregator, int id)
            : base(eventAggregator, true)
        {
            if (IsDesignTime)
                return;

            // Only the runtime constructor sets a real Id; a design-time oven has Id 0.
            Initialize(id);
        }

        private void Initialize(int id)
        {
            Id = id;
            Value = 0.0d;
            Setpoint = 0.0d;
        }

        private void InitializeForDesignTime()
        {
            Initialize(0);
        }

        protected override void OnChangeCallBack(OvenChangedEventArgs e)
        {
            // Every oven receives every OvenChangedEvent, so anything addressed to another oven is
            // dropped here.
            if (e.Id != Id)
                return;

            if (e.PropertyName == @"Value")
            {
                Value = e.Value;
                // A nonzero reading marks the oven as communicating, and nothing shown here clears
                // it again; a genuine reading of exactly 0 never sets it.
                if (Value != 0.0d)
                    IsCommunicating = true;
            }

            else if (e.PropertyName == @"Setpoint")
                Setpoint = e.Value;

            // Raised for any event that reaches this oven, including ones with an unrecognized
            // property name, because DisplayData is computed and has no setter notification of its
            // own.
            RaisePropertyChanged(@"DisplayData");
        }
    }
}
