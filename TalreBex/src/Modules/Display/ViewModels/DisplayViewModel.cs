using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.ComponentModel;
using Belrador.Common.Modules.StepStatus.Events;
using Belrador.Common.Modules.StepStatus.Models;
using Belrador.MVVM.ViewModels.Base;
using TalreBex.Infrastructure.Interfaces;
using TalreBex.Infrastructure.ViewModels;
using TalreBex.Models.Instruments;
using TalreBex.Modules.Diagnostics.ViewModels;
using TalreBex.Modules.Methods.ViewModels;
using Prism.Events;

namespace TalreBex.Modules.Display.ViewModels
{
    /// <summary>
    ///     The VIEW display: live status of ovens, pressures, valves and high vacuum, the cleaning
    ///     step list, the diagnostics panel and the cleaning method that a run uses.
    /// </summary>
    public class DisplayViewModel : BelradorViewModelBase, IDiagnosticsToggle, IDisposable
    {
        #region Fields

        private ObservableCollection<StepItem> _StepItems = new ObservableCollection<StepItem>();
        private string _CurrentStepId;
        private bool _IsDiagnosticsSelected;
        private bool _Disposed;

        #endregion

        #region Constructor

        /// <summary>
        ///     Initializes an instance of the <see cref="DisplayViewModel" /> class.
        /// </summary>
        /// <remarks>
        ///     Built before InstrumentViewModel publishes the step list once, so the step list
        ///     subscription below already exists when it arrives.
        /// </remarks>
        internal DisplayViewModel(IEventAggregator eventAggregator, Instrument instrument, DiagnosticsViewModel diagnosticsViewModel)
            : base(eventAggregator)
        {
            if (IsDesignTime) { return; }

            DiagnosticsViewModel = diagnosticsViewModel;

            Initialize();
        }

        #endregion

        #region Properties

        /// <summary>
        ///     The <see cref="DiagnosticsViewModel" /> of the diagnostics panel.
        /// </summary>
        public DiagnosticsViewModel DiagnosticsViewModel { get; }

        /// <summary>
        ///     The <see cref="MethodViewModel" /> that cleaning runs; FILE, Load Cleaning Method loads
        ///     into it.
        /// </summary>
        public MethodViewModel MethodViewModel { get; private set; }

        public PressureSensorsViewModel PressureSensors { get; private set; }

        public ValvesViewModel Valves { get; private set; }

        public OvensViewModel Ovens { get; private set; }

        public HiVacViewModel HiVac { get; private set; }

        /// <summary>
        ///     The cleaning steps, as published by <see cref="StepItemsAddedEvent" />.
        /// </summary>
        public ObservableCollection<StepItem> StepItems
        {
            get => _StepItems;
            private set => SetProperty(ref _StepItems, value);
        }

        /// <summary>
        ///     The id of the running step; "0" is Idle.
        /// </summary>
        public string CurrentStepId
        {
            get => _CurrentStepId;
            private set => SetProperty(ref _CurrentStepId, value);
        }

        /// <summary>
        ///     Whether the diagnostics panel is shown.
        /// </summary>
        public bool IsDiagnosticsSelected
        {
            get => _IsDiagnosticsSelected;
            private set => SetProperty(ref _IsDiagnosticsSelected, value);
        }

        #endregion

        #region Methods

        private void Initialize()
        {
            MethodViewModel = new MethodViewModel();
            MethodViewModel.LoadDefaultFile();

            PressureSensors = new PressureSensorsViewModel(EventAggregator);
            Valves = new ValvesViewModel(EventAggregator);
            Ovens = new OvensViewModel(EventAggregator);
            HiVac = new HiVacViewModel(EventAggregator);

            SubscribeToEvents();
        }

        private void SubscribeToEvents()
        {
            EventAggregator?.GetEvent<StepItemsAddedEvent>().Subscribe(OnStepItemsAddedCallBack);
            EventAggregator?.GetEvent<StepChangedEvent>().Subscribe(OnStepChangedCallBack);
            EventAggregator?.GetEvent<StepStateChangedEvent>().Subscribe(OnStepStateChangedCallBack);
            DiagnosticsViewModel.PropertyChanged += DiagnosticsViewModel_PropertyChanged;
        }

        private void UnsubscribeFromEvents()
        {
            EventAggregator?.GetEvent<StepItemsAddedEvent>().Unsubscribe(OnStepItemsAddedCallBack);
            EventAggregator?.GetEvent<StepChangedEvent>().Unsubscribe(OnStepChangedCallBack);
            EventAggregator?.GetEvent<StepStateChangedEvent>().Unsubscribe(OnStepStateChangedCallBack);
            DiagnosticsViewModel.PropertyChanged -= DiagnosticsViewModel_PropertyChanged;
        }

        private void OnStepItemsAddedCallBack(StepItemsAddedEventArgs e)
        {
            StepItems = new ObservableCollection<StepItem>(e.Value);
        }

        /// <summary>
        ///     A step reports its state under its id; ids with no row are ignored.
        /// </summary>
        private void OnStepStateChangedCallBack(StepStateChangedEventArgs e)
        {
            var stepItem = StepItems.FirstOrDefault(x => x.Id == e.StepId);
            if (stepItem != null) { stepItem.State = e.Value; }
        }

        private void OnStepChangedCallBack(StepChangedEventArgs e)
        {
            CurrentStepId = e.Value;
        }

        /// <summary>
        ///     DIAGNOSTICS in the left bar toggles the diagnostics view model; the display follows it.
        /// </summary>
        private void DiagnosticsViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == nameof(DiagnosticsViewModel.IsViewVisible))
            {
                IsDiagnosticsSelected = DiagnosticsViewModel.IsViewVisible;
            }
        }

        #region IDisposable Methods

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            if (!_Disposed)
            {
                if (disposing)
                {
                    UnsubscribeFromEvents();
                    MethodViewModel?.Dispose();
                    HiVac?.Dispose();
                    PressureSensors?.Dispose();
                    Ovens?.Dispose();
                    Valves?.Dispose();
                }

                _Disposed = true;
            }
        }

        #endregion

        #endregion
    }
}
