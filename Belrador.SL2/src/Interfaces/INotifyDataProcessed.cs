/*
 * Raises DataProcessed so that listeners learn when data has been processed.
 */
using Belrador.SLX.Events.Handlers;

namespace Belrador.SL2.Interfaces
{
  internal interface INotifyDataProcessed
  {
    event DataProcessedEventHandler DataProcessed;
  }
}
