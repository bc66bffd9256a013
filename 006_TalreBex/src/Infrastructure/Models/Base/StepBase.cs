using TalreBex.Infrastructure.Models.Base;
using TalreBex.Models.Core;

namespace TalreBex.Infrastructure.Models.Base
{
    /// <summary>
    /// Step typed by its parameters, which also supply the status publisher for the base.
    /// </summary>
    internal abstract class StepBase<TofParameters> : StepBase where TofParameters : ParametersBase
    {
        /// <summary>
        /// Parameters must not be null, because its publisher is read before the body runs.
        /// </summary>
        public StepBase(CoreBase core, TofParameters parameters, string id) : base(core, parameters.ProcessStatusPublisher, id) 
            => Parameters = parameters;

        public StepBase(CoreBase core, TofParameters parameters, string id, int interval) : base(core, parameters.ProcessStatusPublisher, id, interval)
            => Parameters = parameters;

        protected virtual TofParameters Parameters { get; }
    }
}
