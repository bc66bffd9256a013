/*
 * Declares data object contracts in typed and untyped forms. The parameters interfaces describe
 * the object. The data object interfaces add a current value, a change flag, a last-change
 * timestamp, property change notification, deep cloning and equality.
 */
using System;
using System.ComponentModel;
using Belrador.MVVM.Interfaces;

namespace Belrador.Common.DTO
{
    public interface IBelradorDataObjectParameters<out T> : IBelradorDataObjectParameters
    {
        /// <summary>
        /// Hides the object-typed DefaultValue with a typed one, so implementers must supply both.
        /// The out T modifier lets a parameters object of a derived type be used as one of its base
        /// type.
        /// </summary>
        new T DefaultValue { get; }
    }

    public interface IBelradorDataObjectParameters
    {
        string Type { get; }
        bool IsVisible { get; }
        string Template { get; }
        bool IsLocked { get; }
        string Name { get; }
        string Version { get; }
        object DefaultValue { get; }
    }

    public interface IBelradorDataObject<T> : IBelradorDataObjectParameters<T>, INotifyPropertyChanged, IDeepCloneable<IBelradorDataObject<T>>, IEquatable<IBelradorDataObject<T>>
    {
        bool HasChanged { get; }
        BelradorTimestampUTC LastChanged { get; }
        T Value { get; }

        int GetHashCode();

        string ToString();
    }

    public interface IBelradorDataObject : IBelradorDataObjectParameters, INotifyPropertyChanged, IDeepCloneable, IEquatable<IBelradorDataObject>
    {
        bool HasChanged { get; }
        BelradorTimestampUTC LastChanged { get; }
        object Value { get; }

        int GetHashCode();

        string ToString();
    }
}
