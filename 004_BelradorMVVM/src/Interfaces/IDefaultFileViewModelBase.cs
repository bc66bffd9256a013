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

        /// <summary>
        /// The folder of the default file, ending with a path separator.
        /// </summary>
        string DefaultFolder { get; set; }

        /// <summary>
        /// Loads the default file, creating it with default values when it is missing or unreadable.
        /// </summary>
        bool LoadDefaultFile();

        /// <summary>
        /// Saves the model to the default file.
        /// </summary>
        bool SaveToDefaultFile();
    }
}
