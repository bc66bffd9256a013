using System;
using System.Globalization;
using System.Linq;
using System.Reflection;

namespace Belrador.MVVM.Utils.Reflection
{
    /// <summary>
    /// Reading and writing properties by reflection, callable as extension methods or statically.
    /// </summary>
    public static class ReflectionHelper
    {
        #region Public Methods
        /// <summary>
        /// Returns the public properties of the type. For an interface this includes the
        /// properties of every interface it inherits, which Type.GetProperties leaves out.
        /// </summary>
        public static PropertyInfo[] GetPublicProperties(this Type type)
        {
            if (!type.IsInterface)
            {
                return type.GetProperties();
            }

            return new[] { type }.Concat(type.GetInterfaces()).SelectMany(i => i.GetProperties()).ToArray();
        }

        /// <summary>
        /// Returns the value of the property on the source object.
        /// </summary>
        public static object GetPropertyValue(this object source, PropertyInfo property)
        {
            return property.GetValue(source);
        }

        /// <summary>
        /// Sets the property (public or not) of that name on the target. Throws when the target
        /// has no such property or the value does not fit its type; the value is not converted.
        /// </summary>
        public static void SetPropertyValue(this object target, string propertyName, object value)
        {
            var property = target.GetType().GetProperty(propertyName, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);
            if (property == null)
            {
                throw new ArgumentException($"{target.GetType().Name} has no property named {propertyName}.", nameof(propertyName));
            }

            property.SetValue(target, value);
        }

        /// <summary>
        /// Sets the property on the target, converting the value to the property's type first
        /// (for example the text "12" to an int). Throws when the value cannot be converted.
        /// </summary>
        public static void SetValue<T>(this PropertyInfo property, object target, T value)
        {
            property.SetValue(target, ChangeType(value, property.PropertyType));
        }

        /// <summary>
        /// Reads the property from the source and returns its value converted to the target
        /// type. A value that cannot be converted is returned unchanged.
        /// </summary>
        public static object TryChangeType(this PropertyInfo property, object source, Type targetType)
        {
            var value = property.GetValue(source);
            try
            {
                return ChangeType(value, targetType);
            }
            catch (Exception e) when (e is InvalidCastException || e is FormatException || e is OverflowException || e is ArgumentException)
            {
                return value;
            }
        }
        #endregion Public Methods

        #region Private Methods
        /// <summary>
        /// Converts with the invariant culture. Null stays null; nullable targets take their
        /// underlying type; enums accept their name or number.
        /// </summary>
        private static object ChangeType(object value, Type targetType)
        {
            if (value == null)
            {
                return null;
            }

            var type = Nullable.GetUnderlyingType(targetType) ?? targetType;
            if (type.IsInstanceOfType(value))
            {
                return value;
            }

            if (type.IsEnum)
            {
                return value is string text ? Enum.Parse(type, text) : Enum.ToObject(type, value);
            }

            return Convert.ChangeType(value, type, CultureInfo.InvariantCulture);
        }
        #endregion Private Methods
    }
}
