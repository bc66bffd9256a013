using System;
using System.Windows.Input;
using Belrador.Common.Modules.Navigation.TopNavBar.Enums;
using Prism.Mvvm;

namespace Belrador.Common.Modules.Navigation.TopNavBar.Button
{
    /// <summary>
    /// One button of the top navigation bar.
    /// </summary>
    public class TopNavButton<TView> : BindableBase where TView : struct, Enum
    {
        #region Private Fields

        private bool _IsSelected;

        #endregion Private Fields

        #region Constructor

        internal TopNavButton(TopNavButtonType buttonType, TView? view, string text, bool isDefaultSelected, bool isViewSelectedByLeftNav)
        {
            ButtonType = buttonType;
            View = view;
            Text = text;
            IsDefaultSelected = isDefaultSelected;
            IsViewSelectedByLeftNav = isViewSelectedByLeftNav;
        }

        #endregion Constructor

        #region Properties

        public TopNavButtonType ButtonType { get; }

        /// <summary>
        /// The view shown when the button is selected; null when the left bar picks the view.
        /// </summary>
        public TView? View { get; }

        public string Text { get; }

        /// <summary>
        /// Selected when the bar selects its default button.
        /// </summary>
        public bool IsDefaultSelected { get; }

        /// <summary>
        /// The view comes from the navigation entries of the button's left group.
        /// </summary>
        public bool IsViewSelectedByLeftNav { get; }

        public bool IsSelected
        {
            get => _IsSelected;
            set => SetProperty(ref _IsSelected, value);
        }

        /// <summary>
        /// Selects the button; set by the top bar view model.
        /// </summary>
        public ICommand Command { get; internal set; }

        #endregion Properties
    }
}
