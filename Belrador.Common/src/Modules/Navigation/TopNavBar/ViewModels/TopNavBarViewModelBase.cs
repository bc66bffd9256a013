using System;
using System.Collections.ObjectModel;
using System.Linq;
using Belrador.Common.Modules.Navigation.Events;
using Belrador.Common.Modules.Navigation.TopNavBar.Button;
using Belrador.Common.Modules.Navigation.TopNavBar.Map;
using Belrador.MVVM.Commands;
using Belrador.MVVM.ViewModels.Base;
using Prism.Events;

namespace Belrador.Common.Modules.Navigation.TopNavBar.ViewModels
{
    /// <summary>
    /// The top navigation bar: one button per map entry, one selected at a time. Selecting a button
    /// shows its view; its left group follows the button's IsSelected.
    /// </summary>
    public abstract class TopNavBarViewModelBase<TView> : BelradorViewModelBase where TView : struct, Enum
    {
        #region Private Fields

        private TopNavButton<TView> _SelectedButton;

        #endregion Private Fields

        #region Constructor

        protected TopNavBarViewModelBase(IEventAggregator eventAggregator, TopNavBarMapBase<TView> map)
            : base(eventAggregator)
        {
            Collection = new ObservableCollection<TopNavButton<TView>>(map.Buttons);
            foreach (var button in Collection)
            {
                button.Command = new BelradorCommand(_ => Select(button), true);
            }
        }

        #endregion Constructor

        #region Properties

        public ObservableCollection<TopNavButton<TView>> Collection { get; }

        #endregion Properties

        #region Public Methods

        /// <summary>
        /// Shows the selected button's view again.
        /// </summary>
        public void Refresh()
        {
            if (_SelectedButton != null) { Select(_SelectedButton); }
        }

        /// <summary>
        /// Selects the button registered as default, or the first one.
        /// </summary>
        public void SelectDefaultSelectedButton()
        {
            var button = Collection.FirstOrDefault(x => x.IsDefaultSelected) ?? Collection.FirstOrDefault();
            if (button != null) { Select(button); }
        }

        #endregion Public Methods

        #region Private Methods

        private void Select(TopNavButton<TView> button)
        {
            _SelectedButton = button;
            foreach (var other in Collection.Where(x => x != button))
            {
                other.IsSelected = false;
            }
            button.IsSelected = true;

            if (button.View.HasValue)
            {
                EventAggregator?.GetEvent<ViewNavigationEvent<TView>>().Publish(new ViewNavigationEventArgs<TView>(button.View.Value));
            }
        }

        #endregion Private Methods
    }
}
