/*
 * Read-only heater settings fixed at construction: a controller-enabled flag and three numbers,
 * C1, C2 and C3, which default to 300, 50 and 5.
 */
using Belrador.SL2.Interfaces;

namespace Belrador.SL2.Models
{
    public class HeaterConfig : IHeaterConfig
    {
        public HeaterConfig (bool isControllerEnabled, double c1 = 300, double c2 = 50, double c3 = 5)
        {
            IsControllerEnabled = isControllerEnabled;
            C1 = c1;
            C2 = c2;
            C3 = c3;
        }

        public bool IsControllerEnabled { get; private set; }

        public double C1 { get; private set; }

        public double C2 { get; private set; }

        public double C3 { get; private set; }
    }
}
