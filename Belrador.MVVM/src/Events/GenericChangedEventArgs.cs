using System.ComponentModel;

namespace Belrador.MVVM.Events
{
    /// <summary>
    /// Payload of a property change published through the event aggregator: the new value, the
    /// property name and the sender. The value is fixed at construction.
    /// </summary>
    public class GenericChangedEventArgs<TValue> : PropertyChangedEventArgs, IGenericChangedEventArgs<TValue>
    {
        #region Constructors

        public GenericChangedEventArgs() : base(null)
        {
        }

        public GenericChangedEventArgs(TValue value, string propertyName = null, object sender = null) : base(propertyName)
        {
            Value = value;
            Sender = sender;
        }

        #endregion Constructors

        #region Properties

        /// <summary>
        /// The object that raised the change, or null.
        /// </summary>
        public object Sender { get; }

        /// <summary>
        /// The new value.
        /// </summary>
        public TValue Value { get; }

        #endregion Properties
    }

    /// <summary>
    /// A change payload with a filter, so a subscriber can take only the changes meant for it.
    /// </summary>
    public class GenericChangedEventArgs<TValue, TFilter> : GenericChangedEventArgs<TValue>
    {
        #region Constructors

        public GenericChangedEventArgs() : base()
        {
        }

        public GenericChangedEventArgs(TValue value, TFilter filter, string propertyName = null, object sender = null) : base(value, propertyName, sender)
        {
            Filter = filter;
        }

        #endregion Constructors

        #region Properties

        /// <summary>
        /// The filter a subscriber compares with its own.
        /// </summary>
        public TFilter Filter { get; }

        #endregion Properties
    }
}
