/*
 * Immutable record of a device name, board number and comport byte; the parameterless constructor
 * leaves the name null and both bytes zero.
 */
using Belrador.SL2.Interfaces;

namespace Belrador.SL2.Models
{
    public class ComportItem : IComportItem
    {
        public ComportItem()
        {
        }

        public ComportItem(string deviceName, byte boardNumber, byte comport)
        {
            DeviceName = deviceName;
            BoardNumber = boardNumber;
            Comport = comport;
        }

        public string DeviceName { get; }

        public byte BoardNumber { get; }

        public byte Comport { get; }
    }
}
