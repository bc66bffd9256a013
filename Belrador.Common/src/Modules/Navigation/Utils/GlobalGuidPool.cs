using System;
using System.Threading;

namespace Belrador.Common.Modules.Navigation.Utils
{
    /// <summary>
    /// Hands out process-wide unique ids from a counter, so the same build order always gives the
    /// same ids.
    /// </summary>
    public sealed class GlobalGuidPool
    {
        #region Private Fields

        private int _Counter;

        #endregion Private Fields

        #region Constructor

        private GlobalGuidPool()
        {
        }

        #endregion Constructor

        #region Properties

        public static GlobalGuidPool Instance { get; } = new GlobalGuidPool();

        #endregion Properties

        #region Public Methods

        /// <summary>
        /// Thread safe; the first id is 00000001-0000-0000-0000-000000000000.
        /// </summary>
        public Guid GetNextUniqueGuid()
        {
            return new Guid(Interlocked.Increment(ref _Counter), 0, 0, new byte[8]);
        }

        #endregion Public Methods
    }
}
