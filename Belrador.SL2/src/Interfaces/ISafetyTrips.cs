/*
 * Gathers safety state under one name: whether any trip is active, all trip entries, and lookups
 * by board number or by board and heater name.
 */
using System.Collections.Generic;

namespace Belrador.SL2.Interfaces
{
  public interface ISafetyTrips
  {
    string Name { get; }

    bool IsAnySafetyTripped { get; }

    IEnumerable<ISafetyTripInfo> AllSafetyTripInfo { get; }

    IEnumerable<ISafetyTripInfo> GetAllSafetyTripInfoByBoardNumber(byte boardNumber);

    ISafetyTripInfo GetSafetyTripInfoByBoardNumberAndHeaterName(byte boardNumber, string heaterName);
  }
}
