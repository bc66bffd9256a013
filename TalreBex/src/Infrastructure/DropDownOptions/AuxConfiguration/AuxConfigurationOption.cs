/*
 * Presents the auxiliary configuration choices as dropdown options, pairing each enum value with
 * its label from GetDisplayName. The static collection holds None, the fan and the oven choices,
 * in that order, and is built once before the class is first used.
 */
using Belrador.Common.Collections.OptionModels;
using TalreBex.Infrastructure.DropDownOptions.E3100Configuration;
using TalreBex.Infrastructure.Enums;
using TalreBex.Infrastructure.Extensions;
using System.Collections.ObjectModel;

namespace TalreBex.Infrastructure.DropDownOptions.AuxConfiguration
{
    public sealed class AuxConfigurationOption : OptionModelBase<Enums.AuxConfiguration>
    {
        public AuxConfigurationOption()
            : base()
        { }

        /// <summary>
        /// The label comes from OvenConfigurationExtensions; for example, E3108Fan shows as "3108D
        /// (Fan)".
        /// </summary>
        public AuxConfigurationOption(Enums.AuxConfiguration value)
            : base(value.GetDisplayName(), value)
        { }
    }

    public static class AuxConfigurationOptionCollection
    {
        private static ObservableCollection<AuxConfigurationOption> GetAuxConfigurationOptions()
        {
            return new ObservableCollection<AuxConfigurationOption>(
                    new AuxConfigurationOption[]
                    {
                        new AuxConfigurationOption(Enums.AuxConfiguration.None),
                        new AuxConfigurationOption(Enums.AuxConfiguration.E3108Fan),
                        new AuxConfigurationOption(Enums.AuxConfiguration.E3112Oven),

                    });
        }

        /// <summary>
        /// Shared by all consumers; the order of the list is the order in which the entries are
        /// shown.
        /// </summary>
        public static ObservableCollection<AuxConfigurationOption>
            AuxConfigurationOptions = GetAuxConfigurationOptions();
    }
}
