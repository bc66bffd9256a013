/*
 * Runs one heated zone by pairing a Heater, which holds the setpoint, heater max and setpoint
 * alias, with a ThermoCouple that supplies readings. The constructor builds a SafetyController and
 * a PowerController, both given this object, plus a PidController seeded from the heater gains.
 * Each Control pass hands one set of readings to the power controller and then to the safety
 * controller. A safety trip event forces heater max 0 and setpoint -220. Setpoint or heater-max
 * writes made while safety is enabled and tripped do the same and return false.
 */
using Belrador.Common.Functions.Mathematics;
using Belrador.MVVM.Models.Base;
using Belrador.SL2.Enums;
using Belrador.SL2.Interfaces;
using Belrador.SL2.Models;
using Belrador.SL2.Models.Base;
using Belrador.SL2.PID;
using Belrador.SLX.Events;
using Prism.Events;
using System;
using System.Text;

namespace Belrador.SL2.Controllers.TemperatureZones
{
  internal class TemperatureZoneController : EventAggregatorBase,
    ISafetyTripListener,
    ITemperatureZoneController<double>,
    ITemperatureZoneController<bool>
  {
    /// <summary>
    /// Setpoint written by SafetyShutDown and ShutDownHeater, always together with a heater max of
    /// 0.
    /// </summary>
    private const double SHUTDOWN_TEMP = -220.0;

    private readonly Heater _Heater;
    private readonly PowerController _PowerController;
    private readonly PidController _PidController;
    private readonly Range _Range;
    private readonly SafetyController _SafetyController;
    private readonly ThermoCouple _ThermoCouple;
    private readonly INotifySafetyTripped _SafetyTrip;

    public TemperatureZoneController(IEventAggregator eventAggregator, byte boardNumber, string name, Heater heater, ThermoCouple thermocouple)
      : base(eventAggregator)
    {
      Name = name;
      BoardNumber = boardNumber;
      _Heater = heater;
      _ThermoCouple = thermocouple;

      // SafetyController and PowerController both receive this controller. _SafetyTrip is the same
      // safety object typed as INotifySafetyTripped and is used only for its event.
      _SafetyController = new SafetyController(eventAggregator, this);
      _SafetyTrip = _SafetyController;

      _PowerController = new PowerController(eventAggregator, this);
      // Seeded from the heater's gains. SetPIDConfig later replaces only these three gains and
      // leaves the 100 and 0 arguments as passed here.
      _PidController = new PidController(heater.GainProportional, heater.GainIntegral, heater.GainDerivative, 100, 0);
      _Range = new Range();

      // Hooks the shutdown handler to the safety controller's event. Outside subscribers reach
      // that same event through the explicit forwarding below.
      _SafetyTrip.SafetyTripped += _SafetyTrip_SafetyTripped;

      // Stays true until SetSetpoint moves the setpoint off 0; nothing shown sets it back to true.
      IsDefaultSetpointValue = true;
    }

    event EventHandler<SafetyEventArgs> INotifySafetyTripped.SafetyTripped
    {
      add { _SafetyTrip.SafetyTripped += value; }
      remove { _SafetyTrip.SafetyTripped -= value; }
    }

    public string SafetyMessage { get; private set; }

    /// <summary>
    /// Rechecks IsSafetyTripped, so an event raised while not tripped is ignored. Unlike the
    /// setters, this handler does not check IsSafetyEnabled.
    /// </summary>
    private void _SafetyTrip_SafetyTripped(object sender, SafetyEventArgs e)
    {
      if (_SafetyController.IsSafetyTripped)
      {
        SafetyShutDown();
        SafetyMessage = e.ToString();
      }
    }

    #region Properties

    public bool IsSafetyTripped
    {
      get { return _SafetyController.IsSafetyTripped; }
    }

    public byte BoardNumber { get; private set; }

    /// <summary>
    /// N0 rounds each number to a whole value with group separators; for example, 149.6 shows as
    /// 150.
    /// </summary>
    public string DebugStatus
    {
      get
      {
        return $"{Name}: {Value.ToString("N0")} ({Setpoint.ToString("N0")}) M:{HeaterMax.ToString("N0")} C1:{_Heater.C1.ToString("N0")} C2:{_Heater.C2.ToString("N0")} C3:{_Heater.C3.ToString("N0")} O:{_Heater.HeaterPowerOffset.ToString("N0")} ALIAS:{SetpointAlias.ToString("N0")}";
      }
    }

    /// <summary>
    /// Stamps local time to the millisecond, then appends every value from TemperatureReadings,
    /// separated by spaces.
    /// </summary>
    public string ToDiagnosticString()
    {
      var sb = new StringBuilder();
      sb.Append($"[{DateTime.Now:MM/dd/yyyy HH:mm:ss.fff}] {Value} ({Setpoint}) Power[{HeaterPower}] Max[{HeaterMax}] Rise[{Rise}] Readings[");

      foreach (var value in _ThermoCouple.TemperatureReadings())
      {
        sb.Append($" {value}");
      }
      sb.Append("]");

      return sb.ToString();
    }

    string ITemperatureZoneController<double>.DebugStatus { get { return DebugStatus; } }

    public int HeaterPowerOffset { get { return _Heater.HeaterPowerOffset; } }

    public bool IsSafetyEnabled { get { return _SafetyController.IsSafetyEnabled; } }

    public string Name { get; private set; }

    bool IComponentValue<bool>.Value { get { return ((IComponentValue<bool>)_Heater).Value; } }
    #endregion

    #region Properties: Internal

    internal PidController PID { get { return _PidController; } }

    internal TemperatureZoneTypes TemperatureZoneType { get; set; }

    internal IHeaterConfig HeaterConfig { get { return _Heater.HeaterConfig; } }

    internal byte HeaterMax { get { return _Heater.HeaterMax.Value; } }

    internal byte HeaterPower { get { return _Heater.HeaterPower.Value; } }

    internal bool IsDefaultSetpointValue { get; private set; }

    internal bool IsSetpointAliasEnabled { get { return _Heater.SetpointAliasEnable.Value; } }

    internal double? Rise { get { return _ThermoCouple.Rise; } }

    internal double Setpoint { get { return _Heater.Value; } }

    internal double SetpointAlias { get { return _Heater.SetpointAlias.Value; } }

    internal int TemperatureReadingsSize { get { return _ThermoCouple.TemperatureReadingsSize; } }

    internal double Value { get { return _ThermoCouple.Value; } }

    double IComponentValue<double>.Value { get { return _ThermoCouple.Value; } }
    #endregion

    #region Methods

    public void DisableSetpointAlias()
    {
      _Heater.SetpointAliasEnable.SetValue(false);
    }

    public void EnableSetpointAlias()
    {
      _Heater.SetpointAliasEnable.SetValue(true);
    }

    public string GetStatus()
    {
      return $"{Name} {_ThermoCouple.Value.ToString("N0")} ({_Heater.Value.ToString("N0")})";
    }

    public string GetStatus(string prefix)
    {
      return $"{prefix} {_ThermoCouple.Value.ToString("N0")} ({_Heater.Value.ToString("N0")})";
    }

    public string GetTemperatureZoneType()
    {
      return TemperatureZoneType.ToString();
    }

    /// <summary>
    /// Compares setpoint plus offset with the reading. Setpoint 100, offset 5 and reading 110 give
    /// 105 &lt; 110, so the zone is cooling. When the two are equal, neither IsCooling nor
    /// IsHeating is true.
    /// </summary>
    public bool IsCooling(double offset = 0)
    {
      return (_Heater.Value + offset) < _ThermoCouple.Value;
    }

    public bool IsHeating(double offset = 0)
    {
      return (_Heater.Value + offset) > _ThermoCouple.Value;
    }

    /// <summary>
    /// A window of 2 around setpoint 150 checks the reading against 148..152. A negative window
    /// throws before _Range is touched. The single _Range instance is overwritten on every call.
    /// </summary>
    public bool IsWithinSetpointRange(double absoluteWindow, bool isInclusive)
    {
      if (absoluteWindow < 0.0) { throw new ArgumentOutOfRangeException(nameof(absoluteWindow)); }

      var min = Setpoint - absoluteWindow;
      var max = Setpoint + absoluteWindow;

      _Range.SetMin(min);
      _Range.SetMax(max);

      if (!_Range.IsValid()) { throw new ArgumentOutOfRangeException(nameof(_Range)); }

      return _Range.ContainsValue(Value, isInclusive);
    }

    /// <summary>
    /// The caller supplies the bounds directly; if _Range.IsValid rejects them, the method throws.
    /// </summary>
    public bool IsWithinSetpointRange(double min, double max, bool isInclusive)
    {
      _Range.SetMin(min);
      _Range.SetMax(max);

      if (!_Range.IsValid()) { throw new ArgumentOutOfRangeException(nameof(_Range)); }

      return _Range.ContainsValue(Value, isInclusive);
    }

    /// <summary>
    /// The heater is refreshed before the thermocouple.
    /// </summary>
    public void Refresh()
    {
      _Heater.Refresh();
      _ThermoCouple.Refresh();
    }

    public void ResetSafety()
    {
      _SafetyController.ResetSafety();
    }

    /// <summary>
    /// When safety is enabled and tripped, the heater is forced off and false is returned. An
    /// accepted write with the controller enabled clears the power offset but, unlike SetSetpoint,
    /// does not reset the PID.
    /// </summary>
    public bool SetHeaterMax(byte value)
    {
      if (IsSafetyEnabled && IsSafetyTripped)
      {
        SafetyShutDown();

        return false;
      }

      var result = _Heater.HeaterMax.SetValue(value);

      if (result && _Heater.IsControllerEnabled)
      {
        _PowerController.ClearOffset();
      }

      return result;
    }

    public void SetHeaterPowerOffset(int value)
    {
      _Heater.SetHeaterPowerOffset(value);
    }

    /// <summary>
    /// Only the three gains change here; nothing else on the PID is touched.
    /// </summary>
    internal void SetPIDConfig(double gainProportional, double gainIntegral, double gainDerivative)
    {
      _PidController.GainProportional = gainProportional;
      _PidController.GainIntegral = gainIntegral;
      _PidController.GainDerivative = gainDerivative;
    }

    internal void SetPIDConfig(PidConfig value)
    {
      _PidController.GainProportional = value.GainProportional;
      _PidController.GainIntegral = value.GainIntegral;
      _PidController.GainDerivative = value.GainDerivative;
    }

    /// <summary>
    /// The result of SetHeaterMax is discarded. When tripped, both calls shut down and the setpoint
    /// call's false is returned.
    /// </summary>
    public bool SetSetpoint(double value, byte heaterMax)
    {
      SetHeaterMax(heaterMax);
      return SetSetpoint(value);
    }

    /// <summary>
    /// Writes straight to the heater rather than through SetHeaterMax or SetSetpoint. Those would
    /// refuse while tripped and call back into this method.
    /// </summary>
    private void SafetyShutDown()
    {
      _Heater.HeaterMax.SetValue(0);
      _Heater.SetValue(SHUTDOWN_TEMP);
    }

    public bool SetSetpoint(double value)
    {
      if (IsSafetyEnabled && IsSafetyTripped)
      {
        SafetyShutDown();

        return false;
      }

      // Example: a fresh zone at setpoint 0 given 200 clears the flag for good, while writing 0
      // keeps it set.
      if (IsDefaultSetpointValue && Setpoint == 0.0 && value != 0.0)
      {
        IsDefaultSetpointValue = false;
      }

      var result = _Heater.SetValue(value);

      // An accepted new setpoint clears the power offset and resets the PID before the next
      // Control pass.
      if (result && _Heater.IsControllerEnabled)
      {
        _PowerController.ClearOffset();
        PID.Reset();
      }

      return result;
    }

    /// <summary>
    /// Goes to the heater's boolean setter directly, without the safety check that the double
    /// overload makes.
    /// </summary>
    public bool SetSetpoint(bool value)
    {
      return ((IComponentSetValue<bool>)_Heater).SetValue(value);
    }

    public bool SetSetpoint(bool value, byte heaterMax)
    {
      SetHeaterMax(heaterMax);
      return ((IComponentSetValue<bool>)_Heater).SetValue(value);
    }

    public bool SetSetpointAlias(double value)
    {
      return _Heater.SetpointAlias.SetValue(value);
    }

    /// <summary>
    /// Both generic SetValue calls route through SetSetpoint, so each gets the same checks as the
    /// matching overload.
    /// </summary>
    bool IComponentSetValue<bool>.SetValue(bool value)
    {
      return SetSetpoint(value);
    }

    bool IComponentSetValue<double>.SetValue(double value)
    {
      return SetSetpoint(value);
    }

    /// <summary>
    /// Uses the public setters. When safety is enabled and tripped, each call ends in
    /// SafetyShutDown, leaving the same max 0 and -220 setpoint.
    /// </summary>
    public void ShutDownHeater()
    {
      SetHeaterMax(0);
      SetSetpoint(SHUTDOWN_TEMP);
    }

    /// <summary>
    /// Sets heater max to 0 and the setpoint to the given value, 0 by default. Writing 0 from a
    /// setpoint of 0 leaves IsDefaultSetpointValue unchanged.
    /// </summary>
    public void TurnOffHeater(double setpoint = 0)
    {
      SetHeaterMax(0);
      SetSetpoint(setpoint);
    }
    #endregion

    #region Methods: Internal
    /// <summary>
    /// Both controllers get one snapshot of readings. Power control runs first, so a trip found by
    /// the safety controller in this pass acts after the power controller has already run on the
    /// same readings.
    /// </summary>
    internal void Control()
    {
      var safetyControlData = _ThermoCouple.TemperatureReadings();

      _PowerController.Control(safetyControlData);
      _SafetyController.Control(safetyControlData);
    }

    internal void SetHeaterConfig(HeaterConfig value)
    {
      _Heater.SetHeaterConfig(value);
    }

    internal void SetSafetyConfig(SafetyConfig value)
    {
      _SafetyController.SetSafetyConfig(value);
    }
    #endregion
  }
}
