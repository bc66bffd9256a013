/*
 * Reflection helpers that classify types and objects. The byte and numeric tests switch on
 * TypeCode and unwrap Nullable<T> recursively. IsNumeric first tries the type test and then falls
 * back to parsing the object's text. GetPublicProperties gathers properties from an interface's
 * base interfaces as well.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace Belrador.Common.Functions
{
    public static class Information
    {
        /// <summary>
        /// Works as a guard: it returns true for an interface type, throws ArgumentNullException
        /// for null and throws ArgumentException for any other type.
        /// </summary>
        public static bool IsTypeInterface(Type type)
        {
            if (type == null)
            {
                throw new ArgumentNullException(nameof(type));
            }

            if (!type.IsInterface)
            {
                throw new ArgumentException("Only inteface types supported.");
            }

            return type.IsInterface;
        }

        /// <summary>
        /// GetInterfaces lists all implemented interfaces, including inherited ones, so int gives
        /// true. An interface type does not list itself, so typeof(IConvertible) gives false.
        /// </summary>
        public static bool ImplementsIConvertible(Type type)
        {
            if (type == null)
            {
                return false;
            }

            return type.GetInterfaces().Contains(typeof(IConvertible));
        }

        /// <summary>
        /// GetProperties on a class includes members inherited from base classes, but on an
        /// interface it omits members of base interfaces. This method therefore adds those
        /// explicitly. A null type throws on the first line.
        /// </summary>
        public static IEnumerable<PropertyInfo> GetPublicProperties(Type type)
        {
            if (!type.IsInterface)
            {
                return type.GetProperties();
            }

            return (new Type[] { type }).
                   Concat(type.GetInterfaces()).
                   SelectMany(i => i.GetProperties());
        }

        public static bool IsNullableType(Type type)
        {
            // For example, int? gives true and int gives false. A null type throws.
            return type.IsGenericType && type.GetGenericTypeDefinition().Equals(typeof(Nullable<>));
        }

        public static bool IsTypeByte(Type type)
        {
            if (type == null)
            {
                return false;
            }

            // GetTypeCode gives an enum the type code of its underlying type, so an enum based on
            // byte also counts as a byte.
            switch (Type.GetTypeCode(type))
            {
                case TypeCode.Byte:
                    return true;

                case TypeCode.Object:
                    // For example, byte? has TypeCode Object, and unwrapping it gives Byte, so the
                    // result is true.
                    return type.IsGenericType && type.GetGenericTypeDefinition() == typeof(Nullable<>) &&
                           IsTypeByte(Nullable.GetUnderlyingType(type));

                default:
                    return false;
            }
        }

        /// <summary>
        /// Determines whether the specified object is numeric.
        /// </summary>
        /// <param name="obj">The object.</param>
        /// <returns>
        /// 	<c>true</c> if the specified object is numeric; otherwise, <c>false</c>.
        /// </returns>
        public static bool IsNumeric(object obj)
        {
            if (obj == null)
            {
                return false;
            }

            // Boxed values of numeric types, including bool and enums, return here without any
            // parsing.
            if (IsTypeNumeric(obj.GetType()))
            {
                return true;
            }

            try
            {
                if (obj is string)
                {
                    // Strings are parsed with the current culture: "3.5" gives true and "abc"
                    // gives false.
                    return double.TryParse(obj.ToString(), out var i);
                }
                else
                {
                    // Other objects are judged by their text. A char '5' is not a numeric type,
                    // but "5" parses, so the result is true. Any exception from ToString or Parse
                    // gives false.
                    double.Parse(obj.ToString());
                    return true;
                }
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Determines whether the specified type is numeric.
        /// </summary>
        /// <param name="type">The type.</param>
        public static bool IsTypeNumeric(Type type)
        {
            if (type == null)
            {
                return false;
            }

            switch (Type.GetTypeCode(type))
            {
                // Boolean counts as numeric here. Char, DateTime and String fall to default and
                // give false.
                case TypeCode.Boolean:
                case TypeCode.SByte:
                case TypeCode.Byte:
                case TypeCode.Int16:
                case TypeCode.UInt16:
                case TypeCode.Int32:
                case TypeCode.UInt32:
                case TypeCode.Int64:
                case TypeCode.UInt64:
                case TypeCode.Single:
                case TypeCode.Double:
                case TypeCode.Decimal:
                    return true;

                case TypeCode.Object:
                    // For example, double? unwraps to Double and gives true.
                    return type.IsGenericType && type.GetGenericTypeDefinition() == typeof(Nullable<>) &&
                           IsTypeNumeric(Nullable.GetUnderlyingType(type));

                default:
                    return false;
            }
        }
    }
}
