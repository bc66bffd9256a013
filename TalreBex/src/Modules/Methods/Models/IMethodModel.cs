/*
 * Run method parameters exposed with setters so they can be edited: rough-pump and high-vacuum
 * pressure targets with final variants, hold times, heated and unheated cycle counts, heater set
 * point, preheat timeout and isolation cycling.
 */
namespace TalreBex.Modules.Methods.Models
{
    internal interface IMethodModel
    {
        bool CycleIsolationAndEvacuation { get; set; }
        double DiluentHoldTime { get; set; }
        double DiluentPressure { get; set; }
        double FinalHighVacPressure { get; set; }
        double FinalRoughPumpPressure { get; set; }
        double FinalVacuumHoldTime { get; set; }
        int HeatedCycles { get; set; }
        int HeaterSetPoint { get; set; }
        double HighVacPressure { get; set; }
        double PreheatTimeOutMins { get; set; }
        double RoughPumpPressure { get; set; }
        int UnheatedCycles { get; set; }
        double VacuumHoldTime { get; set; }
    }
}
