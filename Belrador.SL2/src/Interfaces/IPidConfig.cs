/*
 * PID settings: an enable flag with its setter, plus three gains and output bounds that can all be
 * read and written.
 */
namespace Belrador.SL2.Interfaces
{
  public interface IPidConfig
  {
    bool IsPidEnabled { get; }

    double GainProportional { get; set; }

    double GainIntegral { get; set; }

    double GainDerivative { get; set; }

    double OutputMax { get; set; }

    double OutputMin { get; set; }

    void SetIsPidEnabled(bool value);
  }
}
