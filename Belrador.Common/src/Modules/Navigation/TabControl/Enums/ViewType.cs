namespace Belrador.Common.Modules.Navigation.TabControl.Enums
{
    /// <summary>
    /// How a view is hosted.
    /// </summary>
    public enum ViewType
    {
        /// <summary>
        /// As an item of the tab control.
        /// </summary>
        TabItem
    }
}
