namespace Belrador.MVVM.Interfaces
{
    /// <summary>
    /// Marks a view model that shows information about its current file (IOViewModelBase). No
    /// caller reads it through this interface, so it declares no members.
    /// </summary>
    public interface IBelradorFileInfo
    {
    }
}
