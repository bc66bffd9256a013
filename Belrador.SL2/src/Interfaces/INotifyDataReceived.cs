/*
 * Raises DataReceived so that listeners learn when new data has arrived.
 */
using Belrador.SLX.Events.Handlers;

namespace Belrador.SL2.Interfaces
{
  internal interface INotifyDataReceived
  {
    event DataReceivedEventHandler DataReceived;
  }
}
