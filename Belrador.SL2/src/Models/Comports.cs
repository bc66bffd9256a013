/*
 * Holds a list of ComportItem entries and finds them by device name or board number. The list is
 * copied when built from a collection and again in GetComportItems, so callers can change the
 * stored set only through AddComportItem.
 */
using Belrador.SL2.Interfaces;
using System.Collections.Generic;
using System.Linq;

namespace Belrador.SL2.Models
{
    public class Comports : IComports
    {
        private readonly List<ComportItem> _ComportItems;

        public Comports()
        {
            _ComportItems = new List<ComportItem>();
        }

        public Comports(List<ComportItem> collection)
        {
            _ComportItems = new List<ComportItem>(collection);
        }

        public List<ComportItem> GetComportItems()
        {
            return new List<ComportItem>(_ComportItems);
        }

        public void AddComportItem(ComportItem item)
        {
            _ComportItems.Add(item);
        }

        public ComportItem GetComportItem(string deviceName)
        {
            // AddComportItem allows duplicates, so with several matches the first one added wins;
            // with no match the result is null.
            if (_ComportItems.Any(q => q.DeviceName == deviceName))
                return _ComportItems.FirstOrDefault(q => q.DeviceName == deviceName);
            return null;
        }

        public ComportItem GetComportItem(byte boardNumber)
        {
            if (_ComportItems.Any(q => q.BoardNumber == boardNumber))
                return _ComportItems.FirstOrDefault(q => q.BoardNumber == boardNumber);
            return null;
        }
    }
}
