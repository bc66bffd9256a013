/*
 * Declares the commands a reporting view exposes: choosing, loading or creating a database,
 * loading data by inject or start time, exporting data, and printing or exporting a day.
 */
using Belrador.MVVM.Commands;

namespace Belrador.Common.Data.Reporting
{
    public interface IBelradorCommands
    {
        BelradorCommand DefaultDatabaseCommand { get; }
        BelradorCommand ExportDataCommand { get; }
        BelradorCommand LoadByInjectTimeCommand { get; }
        BelradorCommand LoadByStartTimeCommand { get; }
        BelradorCommand LoadDatabaseCommand { get; }
        BelradorCommand NewDatabaseCommand { get; }
        BelradorCommand PrintDayCommand { get; }
        BelradorCommand ExportDayCommand { get; }
    }
}
