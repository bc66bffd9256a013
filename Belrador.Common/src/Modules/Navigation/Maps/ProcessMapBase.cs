using System;
using System.Collections.Generic;
using Belrador.Common.Modules.Process;

namespace Belrador.Common.Modules.Navigation.Maps
{
    /// <summary>
    /// Holds the one process of each process key.
    /// </summary>
    public abstract class ProcessMapBase<TProcess> where TProcess : struct, Enum
    {
        #region Private Fields

        private readonly Dictionary<TProcess, ProcessBase> _Map = new Dictionary<TProcess, ProcessBase>();

        #endregion Private Fields

        #region Public Methods

        /// <summary>
        /// Throws when the key has no process or it is not a <typeparamref name="T"/>.
        /// </summary>
        public T GetProcess<T>(TProcess key) where T : ProcessBase => (T)_Map[key];

        #endregion Public Methods

        #region Protected Methods

        protected void AddMapItem(TProcess key, ProcessBase process) => _Map.Add(key, process);

        #endregion Protected Methods
    }
}
