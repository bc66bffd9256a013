/*
 * Flattens an Entity Framework validation exception into readable lines, and can also write them
 * to the debug output. Each failing entity gets one header line, followed by one line per property
 * error.
 */
using System.Collections.Generic;
using System.Data.Entity.Validation;
using System.Linq;

namespace Belrador.Common.Data.Support
{
    public static class EntityFrameworkExceptionHandler
    {
        public static List<string> GetListOfDbEntityValidationErrors(DbEntityValidationException dbEntityEx, bool printToDebug = true)
        {
            List<string> errorMsgs = new List<string>();

            // A null exception, or one with no entity errors, returns an empty list and prints
            // nothing.
            if (dbEntityEx == null || !dbEntityEx.EntityValidationErrors.Any()) { return errorMsgs; }

            foreach (var entityValidationResult in dbEntityEx.EntityValidationErrors)
            {
                // For example, a new entity of type Order with two failing properties gives this
                // header with state "Added", followed by two "- Property" lines.
                errorMsgs.Add(string.Format("Entity of type \"{0}\" in state \"{1}\" has the following validation errors:",
                     entityValidationResult.Entry.Entity.GetType().Name, entityValidationResult.Entry.State));

                if (entityValidationResult.ValidationErrors.Any())
                {
                    foreach (var error in entityValidationResult.ValidationErrors)
                    {
                        errorMsgs.Add(string.Format("- Property: \"{0}\", Error: \"{1}\"", error.PropertyName, error.ErrorMessage));
                    }
                }
            }

            // Printing starts only after the full list is built, so the debug output matches the
            // order of the returned list.
            if (printToDebug) { PrintToDebug(errorMsgs); }

            return errorMsgs;
        }

        private static void PrintToDebug(List<string> errorList)
        {
            foreach (string errorMsg in errorList)
            {
                System.Diagnostics.Debug.Print(errorMsg);
            }
        }
    }
}
