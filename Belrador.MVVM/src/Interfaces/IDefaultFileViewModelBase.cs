namespace Belrador.MVVM.Interfaces
{
    /// <summary>
    /// A file view model with a default file in its default folder.
    /// </summary>
    public interface IDefaultFileViewModelBase
    {
        /// <summary>
        /// The full path of the default file.
        /// </summary>
        string DefaultFilePath { get; }
    }
}
