using TalreBex.Infrastructure.Interfaces;
using Prism.Events;

namespace TalreBex.Infrastructure.ViewModels
{
    /// <summary>
    /// Exposes the two GC-ready inputs as booleans looked up by name in the base component set.
    /// </summary>
    public class GCReadyViewModel : Belrador.SL2.ViewModels.Base.ComponentsViewModelBase<Belrador.SLX.Events.GCInEvent, Belrador.SLX.Events.GCInEventArgs, bool>, IIsGCReady
    {
        #region C&DTORs

        /// <summary>
        /// Parameterless constructor with no event aggregator; the component lookups depend on what
        /// the base class sets up in this case.
        /// </summary>
        public GCReadyViewModel()
        {
        }

        internal GCReadyViewModel(IEventAggregator eventAggregator)
            : base(eventAggregator, typeof(IIsGCReady))
        {
        }

        #endregion

        /// <summary>
        /// Gets a value indicating whether this instance is GC ready A.
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance is GC ready A; otherwise, <c>false</c>.
        /// </value>
        public bool IsGCReadyA => GetComponent(@"IsGCReadyA").Value;

        /// <summary>
        /// Gets a value indicating whether this instance is GC ready B.
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance is GC ready B; otherwise, <c>false</c>.
        /// </value>
        public bool IsGCReadyB => GetComponent(@"IsGCReadyB").Value;
    }
}
