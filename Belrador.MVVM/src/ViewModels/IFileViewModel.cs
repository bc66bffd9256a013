namespace Belrador.MVVM.ViewModels
{
    /// <summary>
    /// A file view model that can hand out a copy of the model it edits.
    /// </summary>
    public interface IFileViewModel<T>
    {
        /// <summary>
        /// Returns a shallow copy of the current model.
        /// </summary>
        T ShallowCloneOfUnderLyingModel();
    }
}
