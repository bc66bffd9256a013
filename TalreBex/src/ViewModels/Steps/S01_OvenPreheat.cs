/*
 * First cleaning step: brings every communicating oven to the method's heater setpoint as a small
 * state machine. Start closes all valves and sets the state to Initialize, and each Tick then runs
 * one state. Initialize turns on fans and setpoints when any oven communicates, Heating re-checks
 * the four ovens until all report at setpoint, and Ready stops the step. The base timeout is off,
 * so Tick enforces its own limit from PreheatTimeOutMins and throws once it passes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Belrador.SL2.Models.Base;
using TalreBex.Models.Core;
using TalreBex.Models.Instruments.Ovens;
using TalreBex.Modules.Cleaning.Process.Parameters;
using TalreBex.Modules.Cleaning.Process.Steps.Base;

namespace TalreBex.ViewModels.Steps;

internal sealed class S01_OvenPreheat : CleaningStepBase
{
    private PreheatOperations _CurrentPreheatOperation;

    public S01_OvenPreheat(CoreBase coreBase, CleaningParameters parameters) : base(coreBase, parameters,
        "1", 500)
    {
        GroupId = "1";
        IsTimeOutEnabled = false;
    }

    protected override bool Start()
    {
        Parameters.Progress = 0;

        Valves.TurnOffAllValves();
        _CurrentPreheatOperation = PreheatOperations.Initialize;

        return base.Start();
    }

    protected override void Tick()
    {
        // Elapsed is compared in minutes: with PreheatTimeOutMins at 30, the step throws on the
        // first tick after 30 minutes, in any state, including Initialize.
        if (Elapsed.TotalMinutes > Parameters.Method.PreheatTimeOutMins)
        {
            throw new Exception("Oven Preheat time out. Cleaning aborted");
        }
        
        switch (_CurrentPreheatOperation)
        {
            case PreheatOperations.Initialize:
                InitializeOvens();
                return;
            case PreheatOperations.Heating:
                HeatAllOvens();
                return;
            // The helpers set Ready and then return, so the step stops on the tick after the ovens
            // are found ready. None also falls through to StopTimer.
            case PreheatOperations.Ready:
                SetStatus("Oven Preheat complete");
                break;
        }

        StopTimer();
    }

    private bool IsAnyOvenCommunicating()
    {
        return Ovens.GetIsAnyCommunicating();
    }

    /// <summary>
    /// With no oven communicating, heating is skipped: the state goes straight to Ready and the
    /// fans are turned off.
    /// </summary>
    private void InitializeOvens()
    {
        if (IsAnyOvenCommunicating())
        {
            Fans.TurnOnAllFans();
            Ovens.SetAllOvenSetpoints(Parameters.Method.HeaterSetPoint);
            _CurrentPreheatOperation = PreheatOperations.Heating;
            return;
        }

        _CurrentPreheatOperation = PreheatOperations.Ready;
        Fans.TurnOffAllFans();
    }

    private void HeatAllOvens()
    {
        var waitingOvens = new List<E31XXOven>();

        // Any oven not at setpoint counts as waiting, and its setpoint is re-sent only when it
        // differs from the method value.
        if (!Oven1.IsAtSetpoint)
        {
            waitingOvens.Add(Oven1);

            if (Oven1.Setpoint != Parameters.Method.HeaterSetPoint)
                Oven1.SetSetpoint(Parameters.Method.HeaterSetPoint);
        }

        if (!Oven2.IsAtSetpoint)
        {
            waitingOvens.Add(Oven2);

            if (Oven2.Setpoint != Parameters.Method.HeaterSetPoint)
                Oven2.SetSetpoint(Parameters.Method.HeaterSetPoint);
        }

        if (!Oven3.IsAtSetpoint)
        {
            waitingOvens.Add(Oven3);

            if (Oven3.Setpoint != Parameters.Method.HeaterSetPoint)
                Oven3.SetSetpoint(Parameters.Method.HeaterSetPoint);
        }

        if (!Oven4.IsAtSetpoint)
        {
            waitingOvens.Add(Oven4);

            if (Oven4.Setpoint != Parameters.Method.HeaterSetPoint)
                Oven4.SetSetpoint(Parameters.Method.HeaterSetPoint);
        }

        if (waitingOvens.Count == 0)
        {
            _CurrentPreheatOperation = PreheatOperations.Ready;
            return;
        }

        // Progress uses the truncated average of the waiting ovens only. Readings of 148.7 and
        // 151.9 become 148 and 151, which average 149.5, and the outer cast truncates that to 149.
        var heatingAverage = (int) waitingOvens.Average(x => (int) x.Value);

        Parameters.CalculateProgress(Parameters.Method.HeaterSetPoint, heatingAverage);

        // Lists the waiting ovens' Ids joined with ", ", so the status shrinks as ovens reach
        // setpoint.
        var heatingStatusMessage =
            $"Heating Oven {string.Join(", ", waitingOvens.Select(x => x.Id))}";

        SetStatus(heatingStatusMessage);
    }

    private enum PreheatOperations
    {
        None, Initialize, Heating, Ready
    }
}
