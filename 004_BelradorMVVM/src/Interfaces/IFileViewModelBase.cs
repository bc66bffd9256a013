namespace Belrador.MVVM.Interfaces
{
    /// <summary>
    /// A view model whose model is loaded from and saved to files.
    /// </summary>
    public interface IFileViewModelBase
    {
        /// <summary>
        /// True once a file has been loaded.
        /// </summary>
        bool IsFileLoaded { get; }

        /// <summary>
        /// The message of the last failed load or save.
        /// </summary>
        string FileErrorMessage { get; }

        /// <summary>
        /// Loads the model from the file at the path.
        /// </summary>
        bool LoadFromPath(string path);

        /// <summary>
        /// Saves the model to the file at the path.
        /// </summary>
        bool SaveToPath(string path);
    }
}
