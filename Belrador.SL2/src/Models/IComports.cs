/*
 * Finds a comport item by board number or device name, or lists all items.
 */
using System.Collections.Generic;

namespace Belrador.SL2.Models
{
    public interface IComports
    {
        ComportItem GetComportItem(byte boardNumber);

        ComportItem GetComportItem(string deviceName);

        List<ComportItem> GetComportItems();
    }
}
