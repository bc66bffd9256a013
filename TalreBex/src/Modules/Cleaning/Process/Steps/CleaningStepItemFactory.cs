/*
 * Builds the list of cleaning steps shown to the user, each with a string id that marks the
 * current step. Id "0" is the Idle entry that the cleaning process selects when a run ends.
 */
using Belrador.Common.Modules.StepStatus.Models;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace TalreBex.Modules.Cleaning.Process.Steps
{
    internal static class CleaningStepItemFactory
    {
        public static IEnumerable<StepItem> Create()
        {
            return new ObservableCollection<StepItem>()
            {
                new StepItem("0", "Idle", 0),
                new StepItem("1", "Oven Preheat", 0),
                new StepItem("2", "Rough Pump", 0),
                new StepItem("3", "HiVac", 0),
                new StepItem("4", "Diluent", 0),
                new StepItem("5", "Final Rough Pump", 0),
                new StepItem("6", "Final HiVac", 0),
                new StepItem("7", "Wait for user", 0)
            };
        }
    }
}
