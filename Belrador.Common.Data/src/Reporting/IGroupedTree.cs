/*
 * Exposes a SampleModel that holds grouped samples and the current selection.
 */
namespace Belrador.Common.Data.Reporting
{
    public interface IGroupedTree
    {
        SampleModel Samples { get; }
    }
}
