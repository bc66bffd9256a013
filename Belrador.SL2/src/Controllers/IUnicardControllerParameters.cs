/*
 * Adds a comport number, a test-mode flag and GC configuration to the Unicard parameters.
 */
using Belrador.SL2.Interfaces;
using Belrador.SL2.Models;

namespace Belrador.SL2.Controllers
{
  public interface IUnicardControllerParameters : IUnicardParameters
  {
    byte Comport { get; }

    bool IsTestMode { get; }

    IGCConfiguration GCConfiguration { get; }
  }
}
