/*
 * Turns each MaxLowRPMDuration value into a labelled dropdown option and keeps one shared list of
 * all seven, from five minutes through Never. Labels come from GetDisplayName, so FourHours
 * appears as "4 hours". The list is created once and is shared by every binding that reads it.
 */
using Belrador.Common.Collections.OptionModels;
using TalreBex.Infrastructure.Enums;
using System.Collections.ObjectModel;

namespace TalreBex.Infrastructure.DropDownOptions.MaxLowRPMDuration
{
    public sealed class MaxLowRPMDurationOption : OptionModelBase<Enums.MaxLowRPMDuration>
    {
        public MaxLowRPMDurationOption()
            : base()
        { }

        public MaxLowRPMDurationOption(Enums.MaxLowRPMDuration value)
            : base(value.GetDisplayName(), value)
        { }
    }

    public static class MaxLowRPMDurationOptionCollection
    {
        private static ObservableCollection<MaxLowRPMDurationOption> GetMaxLowRPMDurationOptions()
        {
            // The entries follow the enum's declaration order, from the shortest duration to the
            // longest with Never last, so the dropdown reads in increasing duration.
            return new ObservableCollection<MaxLowRPMDurationOption>(
                    new MaxLowRPMDurationOption[]
                    {
                        new MaxLowRPMDurationOption(Enums.MaxLowRPMDuration.FiveMinutes),
                        new MaxLowRPMDurationOption(Enums.MaxLowRPMDuration.TenMinutes),
                        new MaxLowRPMDurationOption(Enums.MaxLowRPMDuration.TwentyMinutes),
                        new MaxLowRPMDurationOption(Enums.MaxLowRPMDuration.OneHour),
                        new MaxLowRPMDurationOption(Enums.MaxLowRPMDuration.TwoHours),
                        new MaxLowRPMDurationOption(Enums.MaxLowRPMDuration.FourHours),
                        new MaxLowRPMDurationOption(Enums.MaxLowRPMDuration.Never)
                    });
        }

        /// <summary>
        /// The list is built once, when the class's static fields are first initialized, and every
        /// view shares this same instance.
        /// </summary>
        public static ObservableCollection<MaxLowRPMDurationOption>
            MaxLowRPMDurationOptions = GetMaxLowRPMDurationOptions();
    }
}
