using Belrador.Common.Modules.Process;
using TalreBex.Infrastructure.Models.Base;
using TalreBex.Modules.Configuration.Models;

namespace TalreBex.Modules.HiVacOnOff.Process.Parameters
{
    /// <summary>
    /// The high vacuum steps need only the configuration snapshot and the process's status
    /// publisher.
    /// </summary>
    internal sealed class HiVacOnOffParameters : ParametersBase
    {
        #region Constructor

        public HiVacOnOffParameters(ConfigurationModel configuration, IProcessStatusPublisher processStatusPublisher)
            : base(configuration, processStatusPublisher)
        {
        }

        #endregion
    }
}
