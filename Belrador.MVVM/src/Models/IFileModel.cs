using Belrador.MVVM.Interfaces;

namespace Belrador.MVVM.Models
{
    /// <summary>
    /// A model that is saved to a file: it can reset itself to its defaults and copy itself.
    /// </summary>
    public interface IFileModel<T> : IShallowCloneable<T>
    {
        /// <summary>
        /// Sets the values a new file starts with.
        /// </summary>
        void SetDefaultValues();
    }
}
