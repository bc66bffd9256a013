using System;
using Belrador.MVVM.Commands;
using Belrador.MVVM.ViewModels.Base;
using Prism.Events;

namespace Belrador.Common.Modules.Navigation.LeftNavBar.ViewModels
{
    /// <summary>
    /// A view model whose view is not a tab but is shown or hidden by a left bar entry through
    /// <see cref="ViewToggleCommand"/>.
    /// </summary>
    public abstract class LeftNavViewToggleViewModelBase : BelradorViewModelBase, IDisposable
    {
        #region Private Fields

        private bool _IsViewVisible;

        #endregion Private Fields

        #region Constructors

        /// <summary>
        /// Design time: no command.
        /// </summary>
        protected LeftNavViewToggleViewModelBase()
        {
        }

        protected LeftNavViewToggleViewModelBase(IEventAggregator eventAggregator)
            : base(eventAggregator)
        {
            if (IsDesignTime) { return; }
            ViewToggleCommand = new BelradorCommand(_ => IsViewVisible = !IsViewVisible, true);
        }

        #endregion Constructors

        #region Properties

        /// <summary>
        /// Whether the view is shown.
        /// </summary>
        public bool IsViewVisible
        {
            get => _IsViewVisible;
            set => SetProperty(ref _IsViewVisible, value);
        }

        public BelradorCommand ViewToggleCommand { get; }

        #endregion Properties

        #region IDisposable

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            if (disposing) { ViewToggleCommand?.Dispose(); }
        }

        #endregion IDisposable
    }
}
