using System;
using System.Windows.Input;
using Belrador.Common.Modules.Navigation.LeftNavBar.Item.ItemContainer;
using Belrador.Common.Modules.Navigation.TopNavBar.Enums;

namespace Belrador.Common.Modules.Navigation.LeftNavBar.Button.Navigation
{
    /// <summary>
    /// Makes the entries of one section of the left bar: either the group of a top button or the
    /// children of a navigation entry.
    /// </summary>
    public class LeftNavNavigationSectionFactory<TView> where TView : struct, Enum
    {
        #region Private Fields

        private readonly TopNavButtonType? _ParentButtonType;
        private readonly Guid _ParentId;

        #endregion Private Fields

        #region Constructor

        internal LeftNavNavigationSectionFactory(TopNavButtonType? parentButtonType, Guid parentId)
        {
            _ParentButtonType = parentButtonType;
            _ParentId = parentId;
        }

        #endregion Constructor

        #region Public Methods

        public LeftNavItemContainer CreateItemContainer(string header, bool expanded = false)
            => new LeftNavItemContainer(header, expanded, _ParentButtonType, _ParentId);

        public LeftNavSubCommandItem CreateSubCommand(ICommand command, string text)
            => new LeftNavSubCommandItem(command, text, _ParentButtonType, _ParentId);

        public LeftNavSingleLineCommandItem CreateSingleLineCommand(ICommand command, string text, object commandParameter = null)
            => new LeftNavSingleLineCommandItem(command, text, commandParameter, _ParentButtonType, _ParentId);

        /// <param name="view">The toggled view; the entry needs only its command.</param>
        /// <param name="text">The entry's text.</param>
        /// <param name="toggleCommand">Shows or hides the view.</param>
        public LeftNavViewToggleItem CreateViewToggleCommand(TView view, string text, ICommand toggleCommand)
            => new LeftNavViewToggleItem(text, toggleCommand, _ParentButtonType, _ParentId);

        /// <param name="view">The view shown when the entry is selected.</param>
        /// <param name="groupId">Entries sharing a group id exclude each other.</param>
        /// <param name="text">The entry's text.</param>
        /// <param name="isDefaultSelected">Selected first when the group is shown.</param>
        /// <param name="hasBorder">Draws a border around the entry.</param>
        public LeftNavNavigationItem CreateNavigation(TView view, Guid groupId, string text, bool isDefaultSelected = false, bool hasBorder = false)
            => new LeftNavNavigationItem(view, groupId, text, isDefaultSelected, hasBorder, _ParentButtonType, _ParentId);

        #endregion Public Methods
    }
}
