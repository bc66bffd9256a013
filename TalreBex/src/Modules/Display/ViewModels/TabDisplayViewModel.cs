using System;
using Belrador.MVVM.ViewModels.Base;
using TalreBex.Models.Instruments;
using Prism.Events;

namespace TalreBex.Modules.Display.ViewModels
{
    /// <summary>
    ///     The VIEW tab: hosts the display and owns its disposal.
    /// </summary>
    public class TabDisplayViewModel : BelradorViewModelBase, IDisposable
    {
        #region Fields

        private bool _Disposed;

        #endregion

        #region Constructor

        /// <summary>
        ///     Initializes an instance of the <see cref="TabDisplayViewModel" /> class.
        /// </summary>
        internal TabDisplayViewModel(IEventAggregator eventAggregator, Instrument instrument, DisplayViewModel displayViewModel)
            : base(eventAggregator)
        {
            DisplayViewModel = displayViewModel;
        }

        #endregion

        #region Properties

        /// <summary>
        ///     The <see cref="DisplayViewModel" /> shown in the tab.
        /// </summary>
        public DisplayViewModel DisplayViewModel { get; }

        #endregion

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
                    DisplayViewModel?.Dispose();
                }

                _Disposed = true;
            }
        }

        #endregion
    }
}
