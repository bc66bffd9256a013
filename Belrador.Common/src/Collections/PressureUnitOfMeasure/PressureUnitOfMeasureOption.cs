/*
 * Wraps PressureUnitOfMeasure values as option models whose label comes from GetDisplayName, and
 * holds one shared observable list of them.
 */
using System.Collections.ObjectModel;
using Belrador.Common.Collections.OptionModels;
using Belrador.Common.Extensions;

namespace Belrador.Common.Collections.PressureUnitOfMeasure
{
    public sealed class PressureUnitOfMeasureOption : OptionModelBase<Enums.PressureUnitOfMeasure>
    {
        public PressureUnitOfMeasureOption()
        {
        }

        public PressureUnitOfMeasureOption(Enums.PressureUnitOfMeasure unitOfMeasure) :
            base(unitOfMeasure.GetDisplayName(),
             unitOfMeasure)
        {
        }
    }

    public static class PressureUnitOfMeasureOptionCollection
    {
        private static ObservableCollection<PressureUnitOfMeasureOption> GetPressureUnitOfMeasureOptions()
        {
            // The list order swaps Millibar and KPa relative to the enum, and None is not offered.
            // List index and enum value therefore differ: for example, Psi is at index 0 but has
            // enum value 1.
            return new ObservableCollection<PressureUnitOfMeasureOption>()
        {
            new PressureUnitOfMeasureOption(Enums.PressureUnitOfMeasure.Psi),
            new PressureUnitOfMeasureOption(Enums.PressureUnitOfMeasure.InHg),
            new PressureUnitOfMeasureOption(Enums.PressureUnitOfMeasure.MmHg),
            new PressureUnitOfMeasureOption(Enums.PressureUnitOfMeasure.Millibar),
            new PressureUnitOfMeasureOption(Enums.PressureUnitOfMeasure.KPa),
            new PressureUnitOfMeasureOption(Enums.PressureUnitOfMeasure.Torr)
        };
        }
        /// <summary>
        /// A single instance, built on first use and shared by all callers.
        /// </summary>
        public static ObservableCollection<PressureUnitOfMeasureOption> PressureUnitOfMeasureOptions = GetPressureUnitOfMeasureOptions();
    }
}
