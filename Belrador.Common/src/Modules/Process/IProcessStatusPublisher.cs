using System;
using Belrador.Common.Modules.StepStatus.Enums;

namespace Belrador.Common.Modules.Process
{
    /// <summary>
    /// Publishes the status of one process (and of the steps it runs) under the process's name and
    /// group.
    /// </summary>
    public interface IProcessStatusPublisher
    {
        void PublishStatus(string status);

        void PublishError(string error);

        void ClearError();

        void PublishElapsed(TimeSpan elapsed);

        void PublishStepState(string stepId, StepStatusTypes state);

        /// <summary>
        /// Clears status, error and elapsed time.
        /// </summary>
        void ClearAll();
    }
}
