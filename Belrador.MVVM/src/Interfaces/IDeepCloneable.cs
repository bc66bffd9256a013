namespace Belrador.MVVM.Interfaces
{
    /// <summary>
    /// An object that can copy itself together with everything it holds.
    /// </summary>
    public interface IDeepCloneable
    {
        /// <summary>
        /// Returns a copy that shares no mutable state with this object.
        /// </summary>
        object DeepClone();
    }

    /// <summary>
    /// Typed form of <see cref="IDeepCloneable"/>. No caller asks for a typed copy, so it adds no
    /// members.
    /// </summary>
    public interface IDeepCloneable<T> : IDeepCloneable
    {
    }
}
