/*
 * Named set of safety trip sources that reports whether any has tripped and finds them by board
 * number or by board and heater name. Sources are merged in from a list or from another
 * ISafetyTrips, and ones already held are skipped. Dispose empties the collection.
 */
using Belrador.SL2.Interfaces;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Belrador.SL2.Models
{
    internal sealed class SafetyTrips : ISafetyTrips, IDisposable
    {
        private readonly List<ISafetyTripInfo> _SafetyTripListeners = new List<ISafetyTripInfo>();

        internal SafetyTrips(string name)
        {
            Name = name;
        }

        public IEnumerable<ISafetyTripInfo> AllSafetyTripInfo => _SafetyTripListeners;

        public bool IsAnySafetyTripped => _SafetyTripListeners.Any(q => q.IsSafetyTripped);

        public string Name { get; }

        public IEnumerable<ISafetyTripInfo> GetAllSafetyTripInfoByBoardNumber(byte boardNumber)
        {
            // ToList takes a snapshot, so later additions do not appear in the returned sequence;
            // no match gives an empty sequence.
            return _SafetyTripListeners.Where(q => q.BoardNumber == boardNumber)?.ToList().AsEnumerable() ??
                   new List<ISafetyTripInfo>().AsEnumerable();
        }

        public ISafetyTripInfo GetSafetyTripInfoByBoardNumberAndHeaterName(byte boardNumber, string heaterName)
        {
            // A null, empty or blank heater name returns null without searching.
            if (string.IsNullOrWhiteSpace(heaterName))
                return null;
            return _SafetyTripListeners.FirstOrDefault(q => q.BoardNumber == boardNumber && q.Name == heaterName);
        }

        internal void AddListeners(IEnumerable<ISafetyTripInfo> safetyTripListeners)
        {
            // A null or empty list throws here, whereas the ISafetyTrips overload accepts a source
            // that has no entries.
            if (safetyTripListeners == null || !safetyTripListeners.Any())
                throw new ArgumentException("safety trip listeners cannot be null or empty", "safetyTripListeners");

            // Contains uses the sources' own equality, so a source added twice, through either
            // overload, is held once.
            foreach (var safety in safetyTripListeners)
                if (!_SafetyTripListeners.Contains(safety))
                    _SafetyTripListeners.Add(safety);
        }

        internal void AddListeners(ISafetyTrips safetyTrips)
        {
            if (safetyTrips == null)
                throw new ArgumentNullException(nameof(safetyTrips));
            foreach (var safety in safetyTrips.AllSafetyTripInfo)
                if (!_SafetyTripListeners.Contains(safety))
                    _SafetyTripListeners.Add(safety);
        }


        #region IDisposable Support

        private bool disposedValue = false; // To detect redundant calls

        public void Dispose()
        {
            Dispose(true);
        }

        private void Dispose(bool disposing)
        {
            if (!disposedValue)
            {
                if (disposing)
                {
                    _SafetyTripListeners.Clear();
                }

                disposedValue = true;
            }
        }

        #endregion
    }
}
