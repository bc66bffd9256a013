/*
 * Extends IGroupedTree with untyped Report and Method objects for a report view.
 */
namespace Belrador.Common.Data.Reporting
{
    public interface IReportView : IGroupedTree
    {
        object Report { get; }
        object Method { get; }
    }
}
