/*
 * Holds an ordered list of parameter descriptions that grows only through Add, and exposes it to
 * readers through Items.
 */
using System.Collections.Generic;

namespace Belrador.Common.DTO
{
    public abstract class BelradorDataObjectMapBase
    {
        private readonly List<IBelradorDataObjectParameters> _Items = new List<IBelradorDataObjectParameters>();
        /// <summary>
        /// AsReadOnly wraps the live list, so items added later through Add also appear in a view
        /// taken earlier.
        /// </summary>
        public IReadOnlyList<IBelradorDataObjectParameters> Items => _Items.AsReadOnly();
        public void Add(IBelradorDataObjectParameters item) => _Items.Add(item);
    }
}
