namespace Belrador.Common.Data.Reporting
{
    /// <summary>
    /// One sample row listed under a date group (SampleCollection.Samples) and picked as
    /// SampleModel.SelectedItem. The reporting classes read none of its members; a report's own
    /// row derives from it.
    /// </summary>
    public class SampleItemModel
    {
    }
}
