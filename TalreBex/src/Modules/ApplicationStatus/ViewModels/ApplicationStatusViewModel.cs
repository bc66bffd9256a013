/*
 * Tracks live process status for display: communication state, whether a cleaning run is active,
 * the current cycle, and the step and total process times. It builds four child view models for
 * pressure sensors, valves, ovens and hi-vac, and stays current through three aggregator events
 * plus its own PropertyChanged. A busy change restarts the process clock and sets the cleaning
 * flag. While cleaning is on, each Elapsed notification refreshes both times. Dispose detaches the
 * subscriptions before disposing the children.
 */
using Belrador.Common.Modules.ApplicationStatus.Events;
using Belrador.Common.Modules.ApplicationStatus.ViewModels;
using Belrador.SLX.Events;
using TalreBex.Infrastructure.Constants;
using TalreBex.Infrastructure.Events;
using TalreBex.Infrastructure.ViewModels;
using Prism.Events;
using System;

namespace TalreBex.Modules.ApplicationStatus.ViewModels
{
    public class ApplicationStatusViewModel : ApplicationStatusViewModelBase, IDisposable
    {
        public const string TIME_FORMAT = @"hh\:mm\:ss";

        private bool _IsCommunicating;
        private bool _IsCleaning;        
        /// <summary>
        /// Start of the current run, reset on every busy change; ProcessTime is measured from here.
        /// </summary>
        private DateTime _ProcessStartTime;
        private string _ProcessTime;
        private string _StepTime;
        private string _CycleCount;
        private bool _Disposed;
     
        public ApplicationStatusViewModel()
        {
            // This runs on every use of this constructor, not only in design time, so the children
            // are built without an event aggregator; this constructor never subscribes to events.
            InitializeForDesignTime();          
            if (IsDesignTime) { return; }
        }
        internal ApplicationStatusViewModel(IEventAggregator eventAggregator) 
            : base(eventAggregator)
        {
            // In design time this path creates no children and subscribes to nothing, so the child
            // properties stay null; Dispose handles that with null-conditional calls.
            if (IsDesignTime) { return; }
            Initialize();
        }
        
        public PressureSensorsViewModel PressureSensors { get; private set; }
        public ValvesViewModel Valves { get; private set; }
        public OvensViewModel Ovens { get; private set; }
        public HiVacViewModel HiVac { get; private set; }

        public bool IsCommunicating { get { return _IsCommunicating; } private set { SetProperty(ref _IsCommunicating, value); } }
        public bool IsCleaning { get { return _IsCleaning; } private set { SetProperty(ref _IsCleaning, value); } }
        public string ProcessTime { get { return _ProcessTime; } private set { SetProperty(ref _ProcessTime, value); } }
        public string StepTime { get { return _StepTime; } private set { SetProperty(ref _StepTime, value); } }
        public string CycleCount { get { return _CycleCount; } private set { SetProperty(ref _CycleCount, value); } }

        private void Initialize()
        {             
            PressureSensors = new PressureSensorsViewModel(EventAggregator);
            Valves = new ValvesViewModel(EventAggregator);
            Ovens = new OvensViewModel(EventAggregator);
            HiVac = new HiVacViewModel(EventAggregator);

            SubscribeToEvents();
        }
        private void InitializeForDesignTime()
        {
            PressureSensors = new PressureSensorsViewModel();
            Valves = new ValvesViewModel();
            Ovens = new OvensViewModel();
            HiVac = new HiVacViewModel();
        }
        
        private void SubscribeToEvents()
        {
            EventAggregator?.GetEvent<UnicardCommunicationEvent>().Subscribe(OnComCallBack);
            EventAggregator?.GetEvent<CycleChangedEvent>().Subscribe(OnCycleCallBack);
            EventAggregator?.GetEvent<IsBusyChangedEvent>().Subscribe(OnBusyChangedCallBack);
            this.PropertyChanged += ApplicationStatusViewModel_PropertyChanged;
        }       
        private void OnBusyChangedCallBack(IsBusyChangedEventArgs e)
        {            
            // Busy starting or stopping both restart the clock and show both times as 00:00:00,
            // the default TimeSpan text; cleaning is on only while busy is true.
            _ProcessStartTime = DateTime.Now;
            StepTime = TimeSpan.Zero.ToString();
            ProcessTime = TimeSpan.Zero.ToString();
            IsCleaning = e.Value;
        }
        private void UnsubscribeFromEvents()
        {
            EventAggregator?.GetEvent<UnicardCommunicationEvent>().Unsubscribe(OnComCallBack);
            EventAggregator?.GetEvent<CycleChangedEvent>().Unsubscribe(OnCycleCallBack);
            EventAggregator?.GetEvent<IsBusyChangedEvent>().Unsubscribe(OnBusyChangedCallBack);
            this.PropertyChanged -= ApplicationStatusViewModel_PropertyChanged;
        }
        private void OnComCallBack(UnicardCommunicationEventArgs obj)
        {
            IsCommunicating = obj.Value;
        }
        private void OnCycleCallBack(CycleChangedEventArgs obj)
        {
            // A cycle change also turns cleaning on, so the times keep updating even if no busy
            // event set it.
            IsCleaning = true;
            CycleCount = obj.Value;
        }     
        private void ApplicationStatusViewModel_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // This listens to this object's own notifications so that the base class's Elapsed
            // change drives the timers; other property names, and any change while not cleaning,
            // are ignored.
            if (e.PropertyName.Equals("Elapsed") && IsCleaning)
            {
                StepTime = Elapsed;
                // TIME_FORMAT shows only the hours component, so a run of 1 day 2:03:04 displays
                // as 02:03:04; a run started at 10:00:00 and read at 11:02:05 shows 01:02:05.
                ProcessTime = DateTime.Now.Subtract(_ProcessStartTime).ToString(TIME_FORMAT);
            }
        }

        protected override void Dispose(bool disposing)
        {
            // The flag makes repeated calls release the children only once, but base.Dispose below
            // runs on every call.
            if (!_Disposed)
            {
                if (disposing)
                {
                    UnsubscribeFromEvents();                    
                    HiVac?.Dispose();
                    PressureSensors?.Dispose();                    
                    Ovens?.Dispose();                    
                    Valves?.Dispose();
                }

                _Disposed = true;
            }

            base.Dispose(disposing);
        }
    }
}
