namespace Belrador.MVVM.Interfaces
{
    /// <summary>
    /// What a file view shows about the current file: its name, when it was saved and whether it
    /// has unsaved changes.
    /// </summary>
    public interface IBelradorFileInfo
    {
        /// <summary>
        /// The full path of the current file.
        /// </summary>
        string FileName { get; }

        /// <summary>
        /// The file name without its folder.
        /// </summary>
        string ShortFileName { get; }

        /// <summary>
        /// The text shown after a save; empty while changes are unsaved.
        /// </summary>
        string FileSavedAt { get; }

        /// <summary>
        /// True while the model has changes that are not saved.
        /// </summary>
        bool RequireSave { get; set; }

        /// <summary>
        /// The text shown while a save is required.
        /// </summary>
        string RequireSaveMessage { get; }
    }
}
