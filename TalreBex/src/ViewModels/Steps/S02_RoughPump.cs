/*
 * Rough-pump step: opens the rough pump valve until the psia sensor reads at or below the method's
 * rough pump pressure, with a 60-minute timeout.
 */
using Belrador.SL2.Models.Base;
using TalreBex.Models.Core;
using TalreBex.Modules.Cleaning.Process.Parameters;
using TalreBex.Modules.Cleaning.Process.Steps.Base;

namespace TalreBex.ViewModels.Steps;

internal sealed class S02_RoughPump : CleaningStepBase
{
    private readonly double _RoughPumpTarget;

    public S02_RoughPump(CoreBase coreBase, CleaningParameters parameters) : base(coreBase, parameters,
        "2", 500)
    {
        TimeOutMinutes = 60;
        _RoughPumpTarget = Parameters.Method.RoughPumpPressure;
    }

    protected override bool Start()
    {
        Parameters.Progress = 0;

        // Ovens are turned off here unless the cycle is heated; fans go on in both cases.
        if (!Parameters.IsHeatedCycle) Ovens.TurnOffAllOvens();

        Fans.TurnOnAllFans();

        return base.Start();
    }

    protected override void Tick()
    {
        SetStatus($"Rough Pump Evacuate {PressureSensors.PsiaSensor.Value:N2} ({_RoughPumpTarget:N2}) psia");

        Parameters.CalculateProgress(PressureSensors.PsiaSensor.Value, _RoughPumpTarget);

        // The valve is set on every tick while pressure is above target. At or below target the
        // step stops without closing the valve here.
        if (PressureSensors.PsiaSensor.Value > _RoughPumpTarget)
            Valves.RoughPump = true;
        else
            StopTimer();
    }
}
