/*
 * Drives the left bar from two inputs: a top button becoming selected and a click on a navigation
 * entry. Both end in UpdateVisibility, which shows an entry when its top button is selected, or
 * when the navigation entry it belongs to is selected. Selecting a navigation entry also clears
 * the rest of its group and publishes a view navigation event for its view. The entry list is
 * copied from the map once, in the constructor.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using Belrador.Common.Modules.Interfaces;
using Belrador.Common.Modules.Navigation.Events;
using Belrador.Common.Modules.Navigation.LeftNavBar.Button.Navigation;
using Belrador.Common.Modules.Navigation.LeftNavBar.Factory.Parameters;
using Belrador.Common.Modules.Navigation.LeftNavBar.Item.ItemContainer;
using Belrador.Common.Modules.Navigation.TopNavBar.Button;
using Belrador.Common.Modules.Navigation.TopNavBar.Enums;
using Belrador.MVVM.Commands;
using Belrador.MVVM.ViewModels.Base;
using Prism.Events;

namespace Belrador.Common.Modules.Navigation.LeftNavBar.ViewModels
{
    /// <summary>
    /// The left navigation bar: shows the group of the selected top button. Selecting a navigation
    /// entry shows its view and the sub-commands made for it.
    /// </summary>
    public abstract class LeftNavBarViewModelBase<TView> : BelradorViewModelBase where TView : struct, Enum
    {
        #region Private Fields

        private readonly List<LeftNavNavigationItem> _NavigationItems;
        private TopNavButtonType? _SelectedButtonType;

        #endregion Private Fields

        #region Constructor

        protected LeftNavBarViewModelBase(IEventAggregator eventAggregator, ILeftNavBarMap<TView> map, IEnumerable<TopNavButton<TView>> topNavButtons)
            : base(eventAggregator)
        {
            // A copy of the map's items taken at construction; items the map adds later do not
            // appear here.
            Items = new ObservableCollection<ILeftNavBarItemParameters>(map.Items);

            // Collected once from the top level and from container children one level down;
            // navigation entries nested deeper get no selection command.
            _NavigationItems = AllItems().OfType<LeftNavNavigationItem>().ToList();
            foreach (var item in _NavigationItems)
            {
                // Replaces whatever command the entry had; the lambda captures this item, so each
                // entry selects itself.
                item.Command = new BelradorCommand(_ => SelectNavigation(item), true);
            }

            foreach (var button in topNavButtons)
            {
                // The handlers stay attached for the lifetime of the buttons; nothing here
                // detaches them.
                button.PropertyChanged += TopNavButton_PropertyChanged;
            }
        }

        #endregion Constructor

        #region Properties

        /// <summary>
        /// The top-level entries of every group; only the selected group's are visible.
        /// </summary>
        public ObservableCollection<ILeftNavBarItemParameters> Items { get; }

        #endregion Properties

        #region Public Methods

        /// <summary>
        /// Sets every entry's visibility from the current selection.
        /// </summary>
        public void Refresh() => UpdateVisibility();

        #endregion Public Methods

        #region Private Methods

        private IEnumerable<ILeftNavBarItemParameters> AllItems()
            => Items.Concat(Items.OfType<LeftNavItemContainer>().SelectMany(x => x.Children));

        private void TopNavButton_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            var button = (TopNavButton<TView>)sender;
            // Reacts only to a button becoming selected; deselection is ignored because the newly
            // selected button raises its own change.
            if (e.PropertyName != nameof(TopNavButton<TView>.IsSelected) || !button.IsSelected) { return; }

            _SelectedButtonType = button.ButtonType;
            UpdateVisibility();

            if (button.IsViewSelectedByLeftNav)
            {
                var group = _NavigationItems.Where(x => x.ParentButtonType == button.ButtonType).ToList();
                // Order of choice: the entry already selected under this button, else its default,
                // else the first. For example, going back to a button keeps the entry chosen there
                // before.
                var item = group.FirstOrDefault(x => x.IsSelected) ?? group.FirstOrDefault(x => x.IsDefaultSelected) ?? group.FirstOrDefault();
                if (item != null) { SelectNavigation(item); }
            }
        }

        private void SelectNavigation(LeftNavNavigationItem item)
        {
            // Entries exclude each other by GroupId, not by top button, so one button's entries
            // can form separate groups that each keep a selection.
            foreach (var other in _NavigationItems.Where(x => x.GroupId == item.GroupId && x != item))
            {
                other.IsSelected = false;
            }
            item.IsSelected = true;
            UpdateVisibility();

            // View is stored as Enum; the cast back to TView throws InvalidCastException if the
            // entry was made for another enum type.
            EventAggregator?.GetEvent<ViewNavigationEvent<TView>>().Publish(new ViewNavigationEventArgs<TView>((TView)(object)item.View));
        }

        private void UpdateVisibility()
        {
            foreach (var item in AllItems())
            {
                // Entries with no parent entry show when they have no top button or belong to the
                // selected one. Children of a navigation entry show only while it is selected. For
                // example, before any button is selected, only entries with no top button show.
                item.IsVisible = item.ParentId == Guid.Empty
                    ? item.ParentButtonType == null || item.ParentButtonType == _SelectedButtonType
                    : _NavigationItems.Any(x => x.UniqueId == item.ParentId && x.IsSelected);
            }
        }

        #endregion Private Methods
    }
}
