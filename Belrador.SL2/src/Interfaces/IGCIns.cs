/*
 * Two boolean GC input states, whose property names form UnicardComponentNames.GCIns.All.
 */
namespace Belrador.SL2.Interfaces
{
  internal interface IGCIns
  {
    bool GCIn1 { get; }

    bool GCIn2 { get; }
  }
}
