/*
 * Read-only flag reporting whether the implementer has received data.
 */
namespace Belrador.SL2.Interfaces
{
  internal interface IDataReceived
  {
    bool IsDataReceived { get; }
  }
}
