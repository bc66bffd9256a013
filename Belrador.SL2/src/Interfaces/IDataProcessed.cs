/*
 * Read-only flag reporting whether the implementer's data has been processed.
 */
namespace Belrador.SL2.Interfaces
{
  internal interface IDataProcessed
  {
    bool IsDataProcessed { get; }
  }
}
