namespace Belrador.MVVM.Interfaces
{
    /// <summary>
    /// A file model that carries the version it was saved with. IOViewModelBase stamps its
    /// CurrentVersion here before saving and can check it before loading.
    /// </summary>
    public interface IVersionable
    {
        /// <summary>
        /// The version written with the file.
        /// </summary>
        string Version { get; set; }
    }
}
