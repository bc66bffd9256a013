namespace Belrador.MVVM.Interfaces
{
    /// <summary>
    /// Marks a view model whose model is loaded from and saved to files (IOViewModelBase). No
    /// caller reads it through this interface, so it declares no members.
    /// </summary>
    public interface IFileViewModelBase
    {
    }
}
