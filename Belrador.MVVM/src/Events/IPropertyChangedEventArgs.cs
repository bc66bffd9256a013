namespace Belrador.MVVM.Events
{
    /// <summary>
    /// Event arguments that name the property whose value changed.
    /// </summary>
    public interface IPropertyChangedEventArgs
    {
        #region Properties

        /// <summary>
        /// The name of the changed property (for board components, the component's name).
        /// </summary>
        string PropertyName { get; }

        #endregion Properties
    }
}
