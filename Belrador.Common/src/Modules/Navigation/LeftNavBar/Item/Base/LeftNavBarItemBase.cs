/*
 * Shared state of each left bar entry: a fixed identity, text, parent links and command parameter,
 * plus a command and a visibility that raise change notifications, because the left bar view model
 * sets them after the entries are built.
 */
using System;
using System.Windows.Input;
using Belrador.Common.Modules.Navigation.LeftNavBar.Factory.Parameters;
using Belrador.Common.Modules.Navigation.TopNavBar.Enums;
using Belrador.Common.Modules.Navigation.Utils;
using Prism.Mvvm;

namespace Belrador.Common.Modules.Navigation.LeftNavBar.Item.Base
{
    /// <summary>
    /// Bindable base of the left navigation entries; each gets a unique id from the
    /// <see cref="GlobalGuidPool"/>.
    /// </summary>
    public abstract class LeftNavBarItemBase : BindableBase, ILeftNavBarItemParameters
    {
        #region Private Fields

        private ICommand _Command;
        private bool _IsVisible;

        #endregion Private Fields

        #region Constructor

        protected LeftNavBarItemBase(string text, ICommand command, object commandParameter, TopNavButtonType? parentButtonType, Guid parentId)
        {
            // Drawn from a shared pool so child entries can name this entry by ParentId; the left
            // bar view model matches parents by this id.
            UniqueId = GlobalGuidPool.Instance.GetNextUniqueGuid();
            Text = text;
            _Command = command;
            CommandParameter = commandParameter;
            ParentButtonType = parentButtonType;
            ParentId = parentId;
        }

        #endregion Constructor

        #region Properties

        public Guid UniqueId { get; }

        public Guid ParentId { get; }

        public TopNavButtonType? ParentButtonType { get; }

        public string Text { get; }

        public ICommand Command
        {
            get => _Command;
            // Internal so the left bar view model can attach selection commands to navigation
            // entries, which are built with no command.
            internal set => SetProperty(ref _Command, value);
        }

        public object CommandParameter { get; }

        public bool IsVisible
        {
            get => _IsVisible;
            // Written by the left bar view model on each selection change; it starts false, so
            // nothing shows until the first update.
            set => SetProperty(ref _IsVisible, value);
        }

        #endregion Properties
    }
}
