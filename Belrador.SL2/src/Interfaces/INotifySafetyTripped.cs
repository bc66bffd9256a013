/*
 * Raises SafetyTripped with SafetyEventArgs; TemperatureZoneController forwards subscriptions to
 * its SafetyController.
 */
using Belrador.SLX.Events;
using System;

namespace Belrador.SL2.Interfaces
{
  internal interface INotifySafetyTripped
  {
    event EventHandler<SafetyEventArgs> SafetyTripped;
  }
}
