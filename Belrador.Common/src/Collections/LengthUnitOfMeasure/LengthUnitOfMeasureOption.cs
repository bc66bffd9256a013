/*
 * Wraps LengthUnitOfMeasure values as option models labelled with their GetDisplayName text, and
 * keeps one shared observable list of them.
 */
using System.Collections.ObjectModel;
using Belrador.Common.Collections.OptionModels;
using Belrador.Common.Extensions;

namespace Belrador.Common.Collections.LengthUnitOfMeasure
{
    public sealed class LengthUnitOfMeasureOption : OptionModelBase<Enums.LengthUnitOfMeasure>
    {
        public LengthUnitOfMeasureOption() : base()
        {
        }

        public LengthUnitOfMeasureOption(Enums.LengthUnitOfMeasure unitOfMeasure) :
            base(unitOfMeasure.GetDisplayName(),
            unitOfMeasure)
        {
        }
    }

    public static class LengthUnitOfMeasureOptionCollection
    {
        private static ObservableCollection<LengthUnitOfMeasureOption> GetLengthUnitOfMeasureOptions()
        {
            // Only Foot and Meter are offered. None is left out, so a None value has no matching
            // entry.
            return new ObservableCollection<LengthUnitOfMeasureOption>()
        {
            new LengthUnitOfMeasureOption(Enums.LengthUnitOfMeasure.Foot),
            new LengthUnitOfMeasureOption(Enums.LengthUnitOfMeasure.Meter)
        };
        }
        /// <summary>
        /// Created once, when the class is first used, and shared by every caller.
        /// </summary>
        public static ObservableCollection<LengthUnitOfMeasureOption> LengthUnitOfMeasureOptions = GetLengthUnitOfMeasureOptions();
    }
}
