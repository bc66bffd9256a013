/*
 * Diluent step: fills with diluent until the psia sensor reaches the method's diluent pressure,
 * then closes the valve and holds for the method's hold time before stopping.
 */
using Belrador.Common.Utils;
using Belrador.SL2.Models.Base;
using TalreBex.Models.Core;
using TalreBex.Modules.Cleaning.Process.Parameters;
using TalreBex.Modules.Cleaning.Process.Steps.Base;

namespace TalreBex.ViewModels.Steps;

internal sealed class S04_Diluent : CleaningStepBase
{
    private readonly double _DiluentHoldTimeMinutes;
    private readonly double _DiluentTarget;
    private readonly BelradorStopwatch _DiluentHoldTimer = new();

    public S04_Diluent(CoreBase coreBase, CleaningParameters parameters) : base(coreBase, parameters,
        "4", 500)
    {
        TimeOutMinutes = 6000;
        _DiluentTarget = Parameters.Method.DiluentPressure;
        _DiluentHoldTimeMinutes = Parameters.Method.DiluentHoldTime;
    }

    protected override bool Start()
    {
        Parameters.Progress = 0;
        return base.Start();
    }

    protected override void Tick()
    {
        // Once the hold timer is running this branch is never taken again, so a pressure drop
        // during the hold does not reopen the valve.
        if (!_DiluentHoldTimer.IsRunning && PressureSensors.PsiaSensor.Value < _DiluentTarget)
        {
            Valves.Diluent = true;
            UpdatePressurizeProgress();
            return;
        }

        Valves.Diluent = false;
        // The hold timer starts on the first tick at or above target; later ticks leave it
        // running.
        _DiluentHoldTimer.RestartIfNotRunning();

        // For example, with a 10-minute hold and 2.5 minutes elapsed, the status shows 2.50
        // (10.00) mins. At 10 minutes or more the step stops, and a hold time of 0 stops it on the
        // first hold tick.
        if (_DiluentHoldTimer.Elapsed.TotalMinutes < _DiluentHoldTimeMinutes)
        {
            Parameters.CalculateProgress(_DiluentHoldTimeMinutes, _DiluentHoldTimer.Elapsed.TotalMinutes);

            SetStatus(
                $"Holding Diluent Pressure {_DiluentHoldTimer.Elapsed.TotalMinutes:N2} ({_DiluentHoldTimeMinutes:N2}) mins");
            return;
        }

        StopTimer();
    }

    private void UpdatePressurizeProgress()
    {
        Parameters.CalculateProgress(PressureSensors.PsiaSensor.Value, _DiluentTarget);
        SetStatus($"Pressurize with Diluent {PressureSensors.PsiaSensor.Value:N2} ({_DiluentTarget:N2}) psia");
    }
}
