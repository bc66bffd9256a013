using System;

namespace Belrador.Common.Modules.Navigation.TabControl.Item
{
    /// <summary>
    /// One tab: its view, header and the view model shown in it.
    /// </summary>
    public class TabItemViewModel
    {
        #region Constructor

        public TabItemViewModel(Enum view, string header, object viewModel)
        {
            View = view;
            Header = header;
            ViewModel = viewModel;
        }

        #endregion Constructor

        #region Properties

        public Enum View { get; }

        public string Header { get; }

        public object ViewModel { get; }

        #endregion Properties
    }
}
