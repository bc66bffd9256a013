using Belrador.Common.Modules.Process;
using TalreBex.Infrastructure.Models.Base;
using TalreBex.Modules.Configuration.Models;
using TalreBex.Modules.LeakCheck.Models;

namespace TalreBex.Modules.LeakCheck.Process.Parameters
{
    /// <summary>
    /// Snapshots of the configuration and the leak check file taken when the leak check starts.
    /// </summary>
    internal sealed class LeakCheckParameters : ParametersBase<LeakCheckModel>
    {
        #region Constructor

        public LeakCheckParameters(ConfigurationModel configuration, IProcessStatusPublisher processStatusPublisher, LeakCheckModel model)
            : base(configuration, processStatusPublisher, model)
        {
        }

        #endregion
    }
}
