/*
 * Base for process steps: the id becomes the unique id, group id and description, and errors are
 * logged and reported with the id prefixed. The generic form takes its status publisher from a
 * parameters object, which it also keeps.
 */
using Belrador.Common.Modules.Process;
using Belrador.Logging;
using TalreBex.Infrastructure.Directories;
using TalreBex.Models.Core;
using System;

namespace TalreBex.Infrastructure.Models.Base
{
    internal abstract class StepBase : CoreBase
    {
        /// <summary>
        /// Uses an interval of 500 when none is given, while the next constructor passes the
        /// interval through.
        /// </summary>
        public StepBase(CoreBase core, IProcessStatusPublisher processStatusPublisher, string id) :
            base(core, processStatusPublisher, 500)
        {
            UniqueId = id;
            GroupId = id;
            Description = id;
        }

        public StepBase(CoreBase core, IProcessStatusPublisher processStatusPublisher, string id, int interval) : 
            base(core, processStatusPublisher, interval)
        {
            UniqueId = id;
            GroupId = id;
            Description = id;
        }

        /// <summary>
        /// The exception is written to the log folder first, then reported as an error with
        /// IsErrored set.
        /// </summary>
        protected override void OnErrorThrown(Exception ex)
        {
            DebugLog.WriteToLog(Paths.Current.Logs, ex, "");
            SetError(ex.Message, true);
        }

        protected virtual bool SetError(string message, bool isErrored = true)
        {
            // With id "Fill" and message "timeout", the text sent to the base is "Fill) Error:
            // timeout". IsErrored is then set from the argument, and the base result is returned
            // unchanged.
            var ret = base.SetError($"{UniqueId}) Error: {message}");
            IsErrored = isErrored;
            return ret;
        }
    }

    internal abstract class StepBase<TofParameters> : StepBase where TofParameters : ParametersBase
    {
        /// <summary>
        /// parameters is dereferenced here for its publisher, so it must not be null.
        /// </summary>
        public StepBase(CoreBase core, TofParameters parameters, string id) : base(core, parameters.ProcessStatusPublisher, id) 
            => Parameters = parameters;

        public StepBase(CoreBase core, TofParameters parameters, string id, int interval) : base(core, parameters.ProcessStatusPublisher, id, interval)
            => Parameters = parameters;

        protected virtual TofParameters Parameters { get; }
    }
}
