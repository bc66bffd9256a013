/*
 * Two boolean GC output states, whose property names form UnicardComponentNames.GCOuts.All.
 */
namespace Belrador.SL2.Interfaces
{
  internal interface IGCOuts
  {
    bool GCOut1 { get; }

    bool GCOut2 { get; }
  }
}
