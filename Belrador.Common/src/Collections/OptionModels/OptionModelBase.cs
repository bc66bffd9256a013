/*
 * Base for selectable options shown in a view. It pairs a fixed TValue with a menu item name and a
 * display name, and adds visibility and enable flags that notify bindings through Prism's
 * SetProperty.
 */
using Prism.Mvvm;

namespace Belrador.Common.Collections.OptionModels
{
    public abstract class OptionModelBase<TValue> : BindableBase
    {
        private string _MenuItemName;
        private string _DisplayName;
        private readonly TValue _Value;
        private bool _IsVisible;
        private bool _IsEnabled;

        /// <summary>
        /// Starts with empty names and the default of TValue; both flags start false.
        /// </summary>
        public OptionModelBase()
        {
            this._MenuItemName = "";
            this._DisplayName = "";
            this._Value = default(TValue);
        }

        /// <summary>
        /// The menu item name doubles as the display name.
        /// </summary>
        public OptionModelBase(string menuItemName, TValue value)
        {
            this._MenuItemName = menuItemName;
            this._DisplayName = menuItemName;
            this._Value = value;
        }

        public OptionModelBase(string menuItemName, string displayName, TValue value)
        {
            this._MenuItemName = menuItemName;
            this._DisplayName = displayName;
            this._Value = value;
        }

        /// <summary>
        /// Unlike IsVisible and IsEnabled, neither name setter goes through SetProperty, so no
        /// PropertyChanged is raised when a name changes.
        /// </summary>
        public void SetMenuItemName(string menuItemName)
        {
            this._MenuItemName = menuItemName;
        }

        public void SetDisplayName(string displayName)
        {
            this._DisplayName = displayName;
        }

        public string MenuItemName
        {
            get { return _MenuItemName; }
        }

        public string DisplayName
        {
            get { return _DisplayName; }
        }

        public TValue Value
        {
            get { return _Value; }
        }

        public bool IsVisible
        {
            get { return _IsVisible; }
            set { SetProperty(ref _IsVisible, value); }
        }
        public bool IsEnabled
        {
            get { return _IsEnabled; }
            set { SetProperty(ref _IsEnabled, value); }
        }
    }
}
