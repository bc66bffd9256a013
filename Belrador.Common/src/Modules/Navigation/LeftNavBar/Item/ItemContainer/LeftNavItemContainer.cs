/*
 * An expandable entry with a header that holds child entries. The left bar view model looks only
 * one level into Children when it finds navigation entries and sets visibility, so these children
 * get the same handling as top-level items.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Belrador.Common.Modules.Navigation.LeftNavBar.Factory.Parameters;
using Belrador.Common.Modules.Navigation.LeftNavBar.Item.Base;
using Belrador.Common.Modules.Navigation.TopNavBar.Enums;

namespace Belrador.Common.Modules.Navigation.LeftNavBar.Item.ItemContainer
{
    /// <summary>
    /// An expandable header (such as FILE) holding sub-commands.
    /// </summary>
    public class LeftNavItemContainer : LeftNavBarItemBase
    {
        #region Private Fields

        private bool _IsExpanded;

        #endregion Private Fields

        #region Constructor

        internal LeftNavItemContainer(string header, bool expanded, TopNavButtonType? parentButtonType, Guid parentId)
            : base(header, null, null, parentButtonType, parentId)
        {
            _IsExpanded = expanded;
        }

        #endregion Constructor

        #region Properties

        /// <summary>
        /// The header is the base Text, so both names give the same string.
        /// </summary>
        public string Header => Text;

        public bool IsExpanded
        {
            get => _IsExpanded;
            set => SetProperty(ref _IsExpanded, value);
        }

        public ObservableCollection<ILeftNavBarItemParameters> Children { get; } = new ObservableCollection<ILeftNavBarItemParameters>();

        #endregion Properties

        #region Public Methods

        /// <summary>
        /// Appends in order and keeps duplicates. Children added after the left bar view model is
        /// built are missing from its navigation list, which it collects once in its constructor.
        /// </summary>
        public void AddChildren(IEnumerable<ILeftNavBarItemParameters> children)
        {
            foreach (var child in children)
            {
                Children.Add(child);
            }
        }

        #endregion Public Methods
    }
}
