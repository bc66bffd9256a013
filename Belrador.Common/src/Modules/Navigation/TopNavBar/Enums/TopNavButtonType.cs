namespace Belrador.Common.Modules.Navigation.TopNavBar.Enums
{
    /// <summary>
    /// Keys of the top navigation buttons; a left navigation group is keyed by the button it
    /// belongs to.
    /// </summary>
    public enum TopNavButtonType
    {
        View,
        Method,
        LeakCheck,
        Settings
    }
}
