namespace Belrador.MVVM.Events
{
    /// <summary>
    /// Event arguments that carry the new value of the named property.
    /// </summary>
    public interface IGenericChangedEventArgs<TValue> : IPropertyChangedEventArgs
    {
        #region Properties

        /// <summary>
        /// The new value.
        /// </summary>
        TValue Value { get; }

        #endregion Properties
    }
}
