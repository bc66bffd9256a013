/*
 * Fixed template names for integer fields with one to five numbers and for booleans shown as
 * yes/no or as a checkbox.
 */
namespace Belrador.Common.DTO
{
    public static class BelradorDataObjectTemplates
    {
        /// <summary>
        /// Each value is set by an initializer and has no setter, so it cannot change at run time.
        /// </summary>
        public static string Int1Number { get; } = "Int1NumberTemplate";
        public static string Int2Numbers { get; } = "Int2NumbersTemplate";
        public static string Int3Numbers { get; } = "Int3NumbersTemplate";
        public static string Int4Numbers { get; } = "Int4NumbersTemplate";
        public static string Int5Numbers { get; } = "Int5NumbersTemplate";
        public static string BoolYesNo { get; } = "BoolYesNoTemplate";
        public static string BoolCheckbox { get; } = "BoolCheckboxTemplate";
    }
}
