/*
 * Describes one data object whose value has type T: its type, name, version, default value,
 * display template, and whether it is visible and locked.
 */
using System;

namespace Belrador.Common.DTO
{
    public sealed class BelradorDataObjectParameters<T> : IBelradorDataObjectParameters<T>, IBelradorDataObjectFactory<T>
    {
        public string Type { get; set; }
        public string Name { get; set; }
        public string Version { get; set; }
        public T DefaultValue { get; set; }
        public bool IsVisible { get; set; }
        public string Template { get; set; }
        public bool IsLocked { get; set; }

        /// <summary>
        /// The non-generic interface gets the default value boxed as object, so it can be read
        /// without knowing T.
        /// </summary>
        object IBelradorDataObjectParameters.DefaultValue => DefaultValue;

        IBelradorDataObject<T> IBelradorDataObjectFactory<T>.Create() => null;
    }
}
