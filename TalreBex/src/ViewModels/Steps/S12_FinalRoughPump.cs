/*
 * Final rough-pump step: the same loop as the first rough pump, but against FinalRoughPumpPressure
 * with a 6000-minute timeout. Start only resets progress and leaves ovens and fans unchanged.
 */
using Belrador.SL2.Models.Base;
using TalreBex.Models.Core;
using TalreBex.Modules.Cleaning.Process.Parameters;
using TalreBex.Modules.Cleaning.Process.Steps.Base;

namespace TalreBex.ViewModels.Steps;

internal sealed class S12_FinalRoughPump : CleaningStepBase
{
    private readonly double _RoughPumpTarget;

    public S12_FinalRoughPump(CoreBase core, CleaningParameters parameters) : base(core, parameters,
        "5", 500)
    {
        TimeOutMinutes = 6000;
        _RoughPumpTarget = Parameters.Method.FinalRoughPumpPressure;
    }

    protected override bool Start()
    {
        Parameters.Progress = 0;
        return base.Start();
    }

    protected override void Tick()
    {
        SetStatus($"Final Rough Pump Evacuate {PressureSensors.PsiaSensor.Value:N2} ({_RoughPumpTarget:N2}) psia");

        Parameters.CalculateProgress(PressureSensors.PsiaSensor.Value, _RoughPumpTarget);

        // While pressure is above target the rough pump valve is set each tick; at or below target
        // the step stops.
        if (PressureSensors.PsiaSensor.Value > _RoughPumpTarget)
            Valves.RoughPump = true;
        else
            StopTimer();
    }
}
