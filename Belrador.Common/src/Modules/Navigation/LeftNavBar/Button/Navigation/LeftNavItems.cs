using System;
using System.Windows.Input;
using Belrador.Common.Modules.Navigation.LeftNavBar.Item.Base;
using Belrador.Common.Modules.Navigation.TopNavBar.Enums;

namespace Belrador.Common.Modules.Navigation.LeftNavBar.Button.Navigation
{
    /// <summary>
    /// A small command entry inside a container.
    /// </summary>
    public class LeftNavSubCommandItem : LeftNavBarItemBase
    {
        internal LeftNavSubCommandItem(ICommand command, string text, TopNavButtonType? parentButtonType, Guid parentId)
            : base(text, command, null, parentButtonType, parentId)
        {
        }
    }

    /// <summary>
    /// A full-width command button, such as START or STOP.
    /// </summary>
    public class LeftNavSingleLineCommandItem : LeftNavBarItemBase
    {
        internal LeftNavSingleLineCommandItem(ICommand command, string text, object commandParameter, TopNavButtonType? parentButtonType, Guid parentId)
            : base(text, command, commandParameter, parentButtonType, parentId)
        {
        }
    }

    /// <summary>
    /// Shows or hides a view that is not a tab (its command toggles it).
    /// </summary>
    public class LeftNavViewToggleItem : LeftNavBarItemBase
    {
        internal LeftNavViewToggleItem(string text, ICommand toggleCommand, TopNavButtonType? parentButtonType, Guid parentId)
            : base(text, toggleCommand, null, parentButtonType, parentId)
        {
        }
    }

    /// <summary>
    /// Selects a view. The entries of one group exclude each other; the sub-commands made for an
    /// entry show only while it is selected.
    /// </summary>
    public class LeftNavNavigationItem : LeftNavBarItemBase
    {
        private bool _IsSelected;

        internal LeftNavNavigationItem(Enum view, Guid groupId, string text, bool isDefaultSelected, bool hasBorder, TopNavButtonType? parentButtonType, Guid parentId)
            : base(text, null, null, parentButtonType, parentId)
        {
            View = view;
            GroupId = groupId;
            IsDefaultSelected = isDefaultSelected;
            HasBorder = hasBorder;
        }

        public Enum View { get; }

        public Guid GroupId { get; }

        /// <summary>
        /// Selected when its group is shown and none of the group is selected yet.
        /// </summary>
        public bool IsDefaultSelected { get; }

        public bool HasBorder { get; }

        public bool IsSelected
        {
            get => _IsSelected;
            set => SetProperty(ref _IsSelected, value);
        }
    }
}
