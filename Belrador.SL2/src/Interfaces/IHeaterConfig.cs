/*
 * Heater settings: three coefficients and whether the heater's controller is enabled.
 */
namespace Belrador.SL2.Interfaces
{
  public interface IHeaterConfig
  {
    double C1 { get; }

    double C2 { get; }

    double C3 { get; }

    bool IsControllerEnabled { get; }
  }
}
