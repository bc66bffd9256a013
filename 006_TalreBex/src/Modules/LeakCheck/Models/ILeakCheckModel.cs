namespace TalreBex.Modules.LeakCheck.Models
{
    /// <summary>
    /// Editable leak check parameters: the rough pump target in psia, the high vacuum target and
    /// the drift in mTorr, and the hold time in minutes.
    /// </summary>
    internal interface ILeakCheckModel
    {
        double HighVacTarget { get; set; }
        double HoldVacuumDuration { get; set; }
        double MTorrDrift { get; set; }
        double RoughPumpTarget { get; set; }
    }
}
