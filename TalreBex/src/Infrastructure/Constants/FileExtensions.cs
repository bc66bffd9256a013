/*
 * Builds the file-name suffixes for saved configuration, method, override and leak-check files by
 * joining the instrument ID to a type name.
 */
namespace TalreBex.Infrastructure.Constants
{
    internal static class FileExtensions
    {
        public static string APPLICATION_FOLDER_NAME = "3100";
        public static string INSTRUMENT_ID = "3100";

        /// <summary>
        /// Static fields initialize in textual order, so INSTRUMENT_ID must stay declared above
        /// these; CONFIGURATION, for example, becomes "3100.Config".
        /// </summary>
        public static string CONFIGURATION = INSTRUMENT_ID + ".Config";
        public static string METHOD = INSTRUMENT_ID + ".Method";
        public static string OVERRIDE = INSTRUMENT_ID + ".Override";
        public static string LEAKCHECK = INSTRUMENT_ID + ".LeakCheck";
    }
}
