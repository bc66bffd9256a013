/*
 * Combines several ISafetyTrips into one named SafetyTrips by passing each given instance, in
 * enumeration order, to AddListeners on a new model, which it then returns.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Belrador.SL2.Interfaces;
using Belrador.SL2.Models;

namespace Belrador.SL2.Factories
{
    public static class SafetyTripsFactory
    {
        public static ISafetyTrips AggregateSafetyTrips(
            string name,
            IEnumerable<ISafetyTrips> safetyTrips)
        {
            // Any() enumerates the source once here and the foreach enumerates it again below, so
            // a lazily built sequence is walked twice.
            if (safetyTrips == null || !safetyTrips.Any())
            {
                throw new ArgumentException("safety trips collection cannot be null or empty", "safetyTrips");
            }
            var model = new SafetyTrips(name);
            foreach (var safetyTrip in safetyTrips)
            {
                model.AddListeners(safetyTrip);
            }
            return model;
        }
    }
}
