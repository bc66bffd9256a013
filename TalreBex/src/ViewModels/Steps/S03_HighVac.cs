/*
 * High-vacuum step: runs the base class's evacuate-and-hold helper against the method's high vac
 * pressure and hold time, within 240 minutes. Finish closes all valves, and the error and timeout
 * overrides also call it before the base handling.
 */
using System;
using Belrador.SL2.Models.Base;
using TalreBex.Models.Core;
using TalreBex.Modules.Cleaning.Process.Parameters;
using TalreBex.Modules.Cleaning.Process.Steps.Base;

namespace TalreBex.ViewModels.Steps;

internal sealed class S03_HighVac : CleaningStepBase
{
    private readonly double _HighVacTarget;
    private readonly bool _SkipStep;
    private readonly double _VacuumHoldTimeMinutes;

    public S03_HighVac(CoreBase coreBase, CleaningParameters parameters) : base(coreBase, parameters,
        "3", 500)
    {
        TimeOutMinutes = 240;
        _HighVacTarget = Parameters.Method.HighVacPressure;
        // A target of 2000 or more marks the step as skipped, and the first tick stops it without
        // evacuating; for example, 2000 skips and 1999.9 runs.
        _SkipStep = _HighVacTarget >= 2000;
        _VacuumHoldTimeMinutes = Parameters.Method.VacuumHoldTime;
    }

    protected override void OnErrorThrown(Exception ex)
    {
        Finish();
        base.OnErrorThrown(ex);
    }

    protected override void OnTimeOut()
    {
        Finish();
        base.OnTimeOut();
    }

    protected override bool Finish()
    {
        Valves.TurnOffAllValves();
        return base.Finish();
    }

    protected override void Tick()
    {
        if (_SkipStep)
        {
            StopTimer();
            return;
        }

        if (HighVacEvacuateHoldAndGetIsDone(_HighVacTarget, _VacuumHoldTimeMinutes, "High Vac")) StopTimer();
    }
}
