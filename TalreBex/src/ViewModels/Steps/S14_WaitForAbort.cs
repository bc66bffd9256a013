/*
 * Last step, with no timeout: Start sets progress to 100, and Finish reports Cleaning Complete.
 */
using Belrador.SL2.Models.Base;
using TalreBex.Models.Core;
using TalreBex.Modules.Cleaning.Process.Parameters;
using TalreBex.Modules.Cleaning.Process.Steps.Base;

namespace TalreBex.ViewModels.Steps;

internal sealed class S14_WaitForAbort : CleaningStepBase
{
    public S14_WaitForAbort(CoreBase core, CleaningParameters parameters) : base(core, parameters,
        "7", 500)
    {
        IsTimeOutEnabled = false;
    }

    protected override bool Start()
    {
        Parameters.Progress = 100;
        return base.Start();
    }

    protected override bool Finish()
    {
        SetStatus("Cleaning Complete");
        return base.Finish();
    }
    
    protected override void Tick()
    {
        // With cycle isolation and evacuation on, this Tick never stops the step and calls
        // CycleHighVac on each tick until the step is stopped. Otherwise the first tick stops it.
        if (Parameters.Method.CycleIsolationAndEvacuation)
        {
            SetStatus("Cleaning Complete, press STOP to close High Vac");
            CycleHighVac();
            return;
        }

        StopTimer();
    }
}
