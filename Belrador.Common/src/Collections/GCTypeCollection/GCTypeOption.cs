/*
 * Pairs each GCType value with its GetDisplayName text as an option model, and offers one shared
 * observable list of these options for selection.
 */
using System.Collections.ObjectModel;
using Belrador.Common.Collections.OptionModels;
using Belrador.Common.Enums;
using Belrador.Common.Extensions;

namespace Belrador.Common.Collections.GCTypeCollection
{
    public sealed class GCTypeOption : OptionModelBase<GCType>
    {
        public GCTypeOption()
        {
        }

        public GCTypeOption(GCType value) : base(value.GetDisplayName(), value)
        {

        }
    }

    public static class GCTypeOptionCollection
    {
        private static ObservableCollection<GCTypeOption> GetGCTypeOptions()
        {
            // Entries appear in this order. The list holds nine values and leaves out
            // Agilent7890Or8890.
            return new ObservableCollection<GCTypeOption>()
            {
                new GCTypeOption(GCType.Unknown),
                new GCTypeOption(GCType.Agilent5890),
                new GCTypeOption(GCType.Agilent),
                new GCTypeOption(GCType.Shimadzu),
                new GCTypeOption(GCType.Thermo),
                new GCTypeOption(GCType.ThermoGCUltra),
                new GCTypeOption(GCType.Varian),
                new GCTypeOption(GCType.Open),
                new GCTypeOption(GCType.Closed)
            };
        }

        /// <summary>
        /// Built once, on first use of the class. All callers share this one instance, so any edit
        /// to it is visible everywhere.
        /// </summary>
        public static ObservableCollection<GCTypeOption> GCTypeOptions = GetGCTypeOptions();
    }
}
