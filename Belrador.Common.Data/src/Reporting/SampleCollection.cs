/*
 * Holds one date label and its observable list of sample items. The list is created empty, so
 * items can be added right after construction.
 */
using System.Collections.ObjectModel;

namespace Belrador.Common.Data.Reporting
{
    public class SampleCollection
    {
        public string Date { get; set; }

        public ObservableCollection<SampleItemModel> Samples { get; set; }

        public SampleCollection()
        {
            Samples = new ObservableCollection<SampleItemModel>();
        }
    }
}
