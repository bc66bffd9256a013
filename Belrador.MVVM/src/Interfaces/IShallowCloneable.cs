namespace Belrador.MVVM.Interfaces
{
    /// <summary>
    /// An object that can return a member-wise copy of itself.
    /// </summary>
    public interface IShallowCloneable<T>
    {
        /// <summary>
        /// Returns a member-wise copy; reference members are shared with this object.
        /// </summary>
        T ShallowClone();
    }
}
