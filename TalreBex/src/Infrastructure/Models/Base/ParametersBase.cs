/*
 * Bundles what a process step needs: a configuration model and a status publisher, both fixed at
 * construction. The generic subclass adds a method object of any type.
 */
using Belrador.Common.Modules.Process;
using TalreBex.Modules.Configuration.Models;

namespace TalreBex.Infrastructure.Models.Base
{
    internal abstract class ParametersBase<TofMethod> : ParametersBase
    {
        internal ParametersBase(ConfigurationModel configuration, 
            IProcessStatusPublisher processStatusPublisher) : base(configuration, processStatusPublisher) { }

        /// <summary>
        /// Method is set only by this constructor. The two-argument one leaves it at its default,
        /// which is null for reference types.
        /// </summary>
        internal ParametersBase(ConfigurationModel configuration, 
            IProcessStatusPublisher processStatusPublisher,
            TofMethod method) : base(configuration, processStatusPublisher)
        {
            Method = method;
        }

        public TofMethod Method { get; }
    }

    internal abstract class ParametersBase
    {
        internal ParametersBase(ConfigurationModel configuration, IProcessStatusPublisher processStatusPublisher)
        {
            Configuration = configuration;
            ProcessStatusPublisher = processStatusPublisher;
        }

        internal ConfigurationModel Configuration { get; }

        internal IProcessStatusPublisher ProcessStatusPublisher { get; }
    }
}
