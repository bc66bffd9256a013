/*
 * Extension-method forms of the type checks in Functions.Information. The name is qualified
 * because, inside this namespace, a plain Information would refer to the namespace.
 */
using Belrador.Common.Functions;
using System;
using System.Collections.Generic;
using System.Reflection;

namespace Belrador.Common.Extensions.Information
{
    public static class InformationExtensions
    {
        /// <summary>
        /// A null receiver gives false and does not throw, because Information.IsNumeric checks for
        /// null.
        /// </summary>
        public static bool IsNumeric(this object obj) => Functions.Information.IsNumeric(obj);

        public static bool IsTypeNumeric(this Type type) => Functions.Information.IsTypeNumeric(type);

        public static bool IsTypeByte(this Type type) => Functions.Information.IsTypeByte(type);

        /// <summary>
        /// The type must not be null, because the wrapped method reads type.IsInterface straight
        /// away.
        /// </summary>
        public static IEnumerable<PropertyInfo> GetPublicProperties(this Type type) => Functions.Information.GetPublicProperties(type);

        public static bool IsNullableType(this Type type) => Functions.Information.IsNullableType(type);
    }
}
