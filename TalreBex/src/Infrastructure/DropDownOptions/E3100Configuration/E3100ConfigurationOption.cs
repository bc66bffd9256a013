/*
 * Provides dropdown entries for choosing the instrument configuration, including Autodetect. Each
 * entry's label comes from the GetDisplayName extension declared beside the enum. The shared
 * collection is created once, on first use.
 */
using Belrador.Common.Collections.OptionModels;
using TalreBex.Infrastructure.Enums;
using System.Collections.ObjectModel;

namespace TalreBex.Infrastructure.DropDownOptions.E3100Configuration
{
    public sealed class E3100ConfigurationOption : OptionModelBase<Enums.E3100Configuration>
    {
        public E3100ConfigurationOption()
            : base() { }

        /// <summary>
        /// For example, E3100A shows as "3100A" and Autodetect shows as "Auto Detect".
        /// </summary>
        public E3100ConfigurationOption(Enums.E3100Configuration value)
            : base(value.GetDisplayName(), value) { }
    }

    public static class E3100ConfigurationOptionCollection
    {
        private static ObservableCollection<E3100ConfigurationOption> GetE3100ConfigurationOptions()
        {
            // Autodetect is listed first. At startup the factory replaces a saved Autodetect with
            // E3100A or E3100D, based on the Unicard device description.
            return new ObservableCollection<E3100ConfigurationOption>(
                    new E3100ConfigurationOption[]
                    {
                        new E3100ConfigurationOption(Enums.E3100Configuration.Autodetect),
                        new E3100ConfigurationOption(Enums.E3100Configuration.E3100A),
                        new E3100ConfigurationOption(Enums.E3100Configuration.E3100D),

                    });
        }

        public static ObservableCollection<E3100ConfigurationOption>
            E3100ConfigurationOptions = GetE3100ConfigurationOptions();
    }
}
