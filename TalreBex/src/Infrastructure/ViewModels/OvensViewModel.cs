/*
 * Groups four OvenViewModel instances with Ids 1 to 4 and disposes them together. All four share
 * the same event aggregator, and each keeps only the OvenChangedEvent messages whose Id matches
 * its own.
 */
using System;
using Belrador.MVVM.ViewModels.Base;
using Prism.Events;

namespace TalreBex.Infrastructure.ViewModels
{
    public class OvensViewModel : BelradorViewModelBase, IDisposable
    {
        private bool _Disposed;

        public OvensViewModel()
        {
            InitializeForDesignTime();
        }

        public OvensViewModel(IEventAggregator eventAggregator)
            : base(eventAggregator)
        {
            // In design time Initialize is skipped, which leaves all four ovens null; Dispose
            // handles that through its null-conditional calls.
            if (IsDesignTime)
                return;

            Initialize();
        }

        public OvenViewModel Oven1 { get; private set; }

        public OvenViewModel Oven2 { get; private set; }

        public OvenViewModel Oven3 { get; private set; }

        public OvenViewModel Oven4 { get; private set; }

        private void Initialize()
        {
            Oven1 = new OvenViewModel(EventAggregator, 1);
            Oven2 = new OvenViewModel(EventAggregator, 2);
            Oven3 = new OvenViewModel(EventAggregator, 3);
            Oven4 = new OvenViewModel(EventAggregator, 4);
        }

        private void InitializeForDesignTime()
        {
            // Design-time ovens are built without an aggregator and all carry Id 0.
            Oven1 = new OvenViewModel();
            Oven2 = new OvenViewModel();
            Oven3 = new OvenViewModel();
            Oven4 = new OvenViewModel();
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            // The flag makes every Dispose call after the first do nothing.
            if (!_Disposed)
            {
                if (disposing)
                {
                    Oven1?.Dispose();
                    Oven2?.Dispose();
                    Oven3?.Dispose();
                    Oven4?.Dispose();
                }

                _Disposed = true;
            }
        }
    }
}
