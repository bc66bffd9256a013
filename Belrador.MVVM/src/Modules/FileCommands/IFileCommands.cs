namespace Belrador.MVVM.Modules.FileCommands
{
    /// <summary>
    /// Marks a view model that offers the file commands (IOViewModelBase). No caller reads it
    /// through this interface, so it declares no members.
    /// </summary>
    public interface IFileCommands
    {
    }
}
