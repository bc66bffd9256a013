using Belrador.MVVM.Events;
using System.Runtime.CompilerServices;

namespace Belrador.SLX.Events.Base
{
    /// <summary>
    /// The value change of one board component: the value, the component name (PropertyName), the
    /// board it belongs to and the object that raised it (the component's key).
    /// </summary>
    public interface IComponentEventArgs<TValue> : IGenericChangedEventArgs<TValue>
    {
        /// <summary>
        /// The board number the value belongs to.
        /// </summary>
        byte BoardNumber { get; }
    }

    /// <summary>
    /// Base of every component event's properties.
    /// </summary>
    public class ComponentEventArgs<TValue> : GenericChangedEventArgs<TValue>, IComponentEventArgs<TValue>
    {
        #region Constructors

        /// <summary>
        /// Constructs a new <see cref="ComponentEventArgs{TValue}"/>.
        /// </summary>
        public ComponentEventArgs()
        {

        }


        /// <summary>
        /// Constructs a new <see cref="ComponentEventArgs{TValue}"/>.
        /// </summary>
        /// <param name="value">The new value.</param>
        /// <param name="boardNumber">The board number the value belongs to.</param>
        /// <param name="propertyName">The name of the property that changed.</param>
        /// <param name="sender">The object that raised the change.</param>
        public ComponentEventArgs(TValue value, byte boardNumber, [CallerMemberName] string propertyName = null, object sender = null)
            : base(value, propertyName, sender)
        {
            BoardNumber = boardNumber;
        }

        #endregion Constructors

        #region Properties

        /// <summary>
        /// The board number the value belongs to.
        /// </summary>
        public byte BoardNumber { get; }

        #endregion Properties
    }
}
