using System;
using System.Windows.Input;
using Belrador.Common.Modules.Navigation.TopNavBar.Enums;

namespace Belrador.Common.Modules.Navigation.LeftNavBar.Factory.Parameters
{
    /// <summary>
    /// One entry of the left navigation bar. An entry belongs either to a top button (its group) or
    /// to a navigation entry, and shows only while that parent is selected.
    /// </summary>
    public interface ILeftNavBarItemParameters
    {
        Guid UniqueId { get; }

        /// <summary>
        /// The navigation entry this entry belongs to, or Guid.Empty.
        /// </summary>
        Guid ParentId { get; }

        /// <summary>
        /// The top button whose group this entry is in, or null.
        /// </summary>
        TopNavButtonType? ParentButtonType { get; }

        string Text { get; }

        ICommand Command { get; }

        object CommandParameter { get; }

        bool IsVisible { get; set; }
    }
}
