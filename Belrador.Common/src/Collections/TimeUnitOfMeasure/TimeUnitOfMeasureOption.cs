/*
 * Wraps TimeUnitOfMeasure values as option models labelled through GetDisplayName, and exposes one
 * shared observable list of them.
 */
using System.Collections.ObjectModel;
using Belrador.Common.Collections.OptionModels;
using Belrador.Common.Extensions;
using Belrador.Common.Enums;

namespace Belrador.Common.Collections.TimeUnitOfMeasure
{
    public sealed class TimeUnitOfMeasureOption : OptionModelBase<Enums.TimeUnitOfMeasure>
    {
        public TimeUnitOfMeasureOption() : base()
        {
        }

        public TimeUnitOfMeasureOption(Enums.TimeUnitOfMeasure timeUnitOfMeasure) :
            base(timeUnitOfMeasure.GetDisplayName(),
            timeUnitOfMeasure)
        {
        }
    }

    public static class TimeUnitOfMeasureOptionCollection
    {
        private static ObservableCollection<TimeUnitOfMeasureOption> GetTimeUnitOfMeasureOptions()
        {
            // Offers only Minute, Hour and Day. None is omitted, so Minute sits at index 0 even
            // though its enum value is 1.
            return new ObservableCollection<TimeUnitOfMeasureOption>()
        {
            new TimeUnitOfMeasureOption(Enums.TimeUnitOfMeasure.Minute),
            new TimeUnitOfMeasureOption(Enums.TimeUnitOfMeasure.Hour),
            new TimeUnitOfMeasureOption(Enums.TimeUnitOfMeasure.Day),
        };
        }
        /// <summary>
        /// Built once, on first use. Every caller gets this same instance.
        /// </summary>
        public static ObservableCollection<TimeUnitOfMeasureOption> TimeUnitOfMeasureOptions = GetTimeUnitOfMeasureOptions();
    }
}
