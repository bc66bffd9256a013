/*
 * Builds one tab per view that the tab map hosts as a tab item, in map order; each tab holds its
 * view model from the view model map and uses the view's enum name as its header. Navigation
 * events then select the matching tab, and setting SelectedItem also sets SelectedViewModel to
 * that tab's view model.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using Belrador.Common.Modules.Navigation.Events;
using Belrador.Common.Modules.Navigation.Maps;
using Belrador.Common.Modules.Navigation.TabControl.Enums;
using Belrador.Common.Modules.Navigation.TabControl.Item;
using Belrador.Common.Modules.Navigation.TabControl.Map;
using Belrador.MVVM.ViewModels.Base;
using Prism.Events;

namespace Belrador.Common.Modules.TabControl.ViewModels
{
    /// <summary>
    /// One tab per view mapped as a tab item, holding that view's view model; a navigation to a
    /// view selects its tab.
    /// </summary>
    public abstract class TabControlViewModelBase<TView> : BelradorViewModelBase where TView : struct, Enum
    {
        #region Private Fields

        private TabItemViewModel _SelectedItem;
        private object _SelectedViewModel;

        #endregion Private Fields

        #region Constructor

        protected TabControlViewModelBase(IEventAggregator eventAggregator, TabItemViewMapBase<TView> tabItemViewMap, ViewModelMapBase<TView> viewModelMap)
            : base(eventAggregator)
        {
            // GetViewModel<object> throws when a tabbed view has no view model, so the view model
            // map must cover every view mapped as a tab item.
            TabItems = new ObservableCollection<TabItemViewModel>(tabItemViewMap.GetViews(ViewType.TabItem)
                .Select(view => new TabItemViewModel(view, view.ToString(), viewModelMap.GetViewModel<object>(view))));

            // With no aggregator there is no subscription, and navigation never changes the
            // selection.
            EventAggregator?.GetEvent<ViewNavigationEvent<TView>>().Subscribe(OnViewNavigation);
        }

        #endregion Constructor

        #region Properties

        public ObservableCollection<TabItemViewModel> TabItems { get; }

        public TabItemViewModel SelectedItem
        {
            get => _SelectedItem;
            set
            {
                SetProperty(ref _SelectedItem, value);
                // A null selection clears the shown view model as well.
                SelectedViewModel = value?.ViewModel;
            }
        }

        public object SelectedViewModel
        {
            get => _SelectedViewModel;
            private set => SetProperty(ref _SelectedViewModel, value);
        }

        #endregion Properties

        #region Private Methods

        /// <summary>
        /// A view that is not a tab leaves the selection as it is.
        /// </summary>
        private void OnViewNavigation(ViewNavigationEventArgs<TView> e)
        {
            // The tab's boxed view is compared with the event's value through Equals, so only the
            // same enum member matches.
            var item = TabItems.FirstOrDefault(x => x.View.Equals(e.Value));
            if (item != null) { SelectedItem = item; }
        }

        #endregion Private Methods
    }
}
