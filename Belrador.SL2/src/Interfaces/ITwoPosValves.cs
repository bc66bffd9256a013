/*
 * Reads the on/off state of two two-position valves.
 */
namespace Belrador.SL2.Interfaces
{
    public interface ITwoPosValves
    {
        bool TwoPosA { get; }

        bool TwoPosB { get; }
    }
}
