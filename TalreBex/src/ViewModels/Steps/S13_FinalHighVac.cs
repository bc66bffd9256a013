/*
 * Final high-vacuum step: skipped when the final target is 2000 or more, otherwise it runs the
 * base evacuate-and-hold helper with the final pressure and hold time. Finish then sets the valves
 * and ovens for the end of the run.
 */
using Belrador.SL2.Models.Base;
using TalreBex.Models.Core;
using TalreBex.Modules.Cleaning.Process.Parameters;
using TalreBex.Modules.Cleaning.Process.Steps.Base;

namespace TalreBex.ViewModels.Steps;

internal sealed class S13_FinalHighVac : CleaningStepBase
{
    private readonly double _HighVacTarget;
    private readonly bool _IsKeepOvenOnEnabled;
    private readonly double _VacuumHoldTimeMinutes;
    private readonly bool _SkipStep;

    public S13_FinalHighVac(CoreBase core, CleaningParameters parameters) : base(core, parameters,
        "6", 500)
    {
        TimeOutMinutes = 6000;
        _HighVacTarget = Parameters.Method.FinalHighVacPressure;
        _SkipStep = _HighVacTarget >= 2000;
        _VacuumHoldTimeMinutes = Parameters.Method.FinalVacuumHoldTime;
        _IsKeepOvenOnEnabled = Parameters.Configuration.IsKeepOvenOnAfterRunEnabled;
    }
    
    protected override void Tick()
    {
       
        if (_SkipStep)
        {
            StopTimer();
            return;
        }


        if (HighVacEvacuateHoldAndGetIsDone(_HighVacTarget, _VacuumHoldTimeMinutes, "Final High Vac"))
            StopTimer();
    }

    protected override bool Finish()
    {
        FinishFinalHiVac();
        return base.Finish();
    }

    private void FinishFinalHiVac()
    {
        // With cycle isolation and evacuation on, the high vacuum pump valve is set on instead of
        // closing every valve. Ovens are turned off unless the configuration keeps them on after
        // the run.
        if (Parameters.Method.CycleIsolationAndEvacuation) Valves.HighVacuumPump = true;
        else Valves.TurnOffAllValves();

        if (!_IsKeepOvenOnEnabled) Ovens.TurnOffAllOvens();
    }
}
