/*
 * Wraps volume units as bindable options named by each unit's display name, and offers one shared
 * list of three units.
 */
using Belrador.Common.Collections.OptionModels;
using Belrador.Common.Enums;
using Belrador.Common.Extensions;
using System.Collections.ObjectModel;

namespace Belrador.Common.Collections.VolumeUnitOfMeasure
{
    public sealed class VolumeUnitOfMeasureOption : OptionModelBase<Belrador.Common.Enums.VolumeUnitOfMeasure>
    {
        public VolumeUnitOfMeasureOption()
        {
        }

        /// <summary>
        /// The unit's display name serves as both the menu item name and the display name.
        /// </summary>
        public VolumeUnitOfMeasureOption(Belrador.Common.Enums.VolumeUnitOfMeasure volumeUnitOfMeasure) : base(volumeUnitOfMeasure.GetDisplayName(), volumeUnitOfMeasure)
        {
        }
    }

    public static class VolumeUnitOfMeasureOptionCollection
    {
        /// <summary>
        /// Built once when the class is first used, so every caller shares this same mutable
        /// collection, in cubic centimeter, milliliter, liter order.
        /// </summary>
        public static ObservableCollection<VolumeUnitOfMeasureOption> VolumeUnitOfMeasureOptions = GetVolumeUnitOfMeasureOptions();

        private static ObservableCollection<VolumeUnitOfMeasureOption> GetVolumeUnitOfMeasureOptions()
        {
            return new ObservableCollection<VolumeUnitOfMeasureOption>()
            {
                new VolumeUnitOfMeasureOption(Belrador.Common.Enums.VolumeUnitOfMeasure.CubicCentimeter),
                new VolumeUnitOfMeasureOption(Belrador.Common.Enums.VolumeUnitOfMeasure.Milliliters),
                new VolumeUnitOfMeasureOption(Belrador.Common.Enums.VolumeUnitOfMeasure.Liters)
            };
        }
    }
}
