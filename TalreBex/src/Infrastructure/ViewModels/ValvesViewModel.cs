using System.ComponentModel;
using TalreBex.Infrastructure.Interfaces;
using Prism.Events;

namespace TalreBex.Infrastructure.ViewModels
{
    /// <summary>
    /// Pump valves and diluent valve, plus an aggregate IsAllValvesOff flag that other subscribers
    /// can also drive through the shared solenoid event.
    /// </summary>
    public class ValvesViewModel : Belrador.SL2.ViewModels.Base.ComponentsViewModelBase<Belrador.SLX.Events.SolenoidEvent, Belrador.SLX.Events.SolenoidEventArgs, bool>, IValves
    {
        private bool _Disposed;

        public ValvesViewModel()
        {
        }

        internal ValvesViewModel(IEventAggregator eventAggregator)
            : base(eventAggregator, typeof(IValves))
        {
            // At design time there is no subscription, so IsAllValvesOff stays false.
            if (IsDesignTime)
                return;

            Initialize();
        }

        public bool RoughPump => GetComponent(@"RoughPump").Value;

        public bool HighVacuumPump => GetComponent(@"HighVacuumPump").Value;

        public bool Diluent => GetComponent(@"Diluent").Value;
        
        #region All Valves

        /// <summary>
        /// Gets a value indicating whether this instance is all valves off.
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance is all valves off; otherwise, <c>false</c>.
        /// </value>
        private bool _IsAllValvesOff;
        public bool IsAllValvesOff
        {
            get { return _IsAllValvesOff; }
            // Publishes only when the value actually changes; OnCallBack then receives its own
            // publication, but the unchanged value ends the cycle.
            set
            {
                if (SetProperty(ref _IsAllValvesOff, value))
                    EventAggregator?.GetEvent<Belrador.SLX.Events.SolenoidEvent>().Publish(
                        new Belrador.SLX.Events.SolenoidEventArgs(value, @"IsAllValvesOff"));
            }
        }

        #endregion

        private void Initialize()
        {
            SubscribeToEvents();
        }

        private void SubscribeToEvents()
        {
            EventAggregator?.GetEvent<Belrador.SLX.Events.SolenoidEvent>().Subscribe(OnCallBack);
            PropertyChanged += ValvesViewModel_PropertyChanged;
        }

        private void UnsubscribeFromEvents()
        {
            EventAggregator?.GetEvent<Belrador.SLX.Events.SolenoidEvent>().Unsubscribe(OnCallBack);
            PropertyChanged -= ValvesViewModel_PropertyChanged;
        }

        /// <summary>
        /// When the PropertyChanged event is fired.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The PropertyChangedEventArgs.</param>
        private void ValvesViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Recomputes the aggregate on any change except its own; this skip avoids recursion
            // through the handler. It throws if PropertyName is null.
            if (!e.PropertyName.Equals(@"IsAllValvesOff"))
                IsAllValvesOff = !RoughPump && !HighVacuumPump && !Diluent;
        }

        /// <summary>
        /// Called when [call back].
        /// </summary>
        /// <param name="obj">The object.</param>
        private void OnCallBack(Belrador.SLX.Events.SolenoidEventArgs obj)
        {
            // Another publisher can set the aggregate from outside; the next change to any other
            // property recomputes it from the three valves.
            if (obj.PropertyName.Equals(@"IsAllValvesOff"))
                IsAllValvesOff = obj.Value;
        }

        /// <summary>
        /// Releases unmanaged and - optionally - managed resources.
        /// </summary>
        /// <param name="disposing">
        /// <c>true</c> to release both managed and unmanaged resources; <c>false</c> to release only unmanaged
        /// resources.
        /// </param>
        protected override void Dispose(bool disposing)
        {
            if (!_Disposed)
            {
                if (disposing)
                {
                    UnsubscribeFromEvents();
                }

                _Disposed = true;
            }
            // Called even on repeated Dispose calls, so the base class must tolerate being
            // disposed more than once.
            base.Dispose(disposing);
        }
    }
}
