/*
 * A single integer value, whose property name forms UnicardComponentNames.MultiPositionValves.All.
 */
namespace Belrador.SL2.Interfaces
{
  internal interface IMultiPositionValves
  {
    int MultiPositionValve { get; }
  }
}
