/*
 * Builds the four file extensions an instrument uses: configuration, override, method and
 * sequence. The base constructor calls a subclass override for each and stores the result once.
 * Overrides can use GetFileExtension to put InstrumentName in front of one of the default
 * suffixes.
 */
using System.Windows;
using Belrador.Common.Enums;

namespace Belrador.Common.Directories
{
    //====================================================================================================
    public abstract class FileExtensionsBase
    {
        public FileExtensionsBase()
        {
            // These abstract calls run before the subclass constructor body, so the overrides and
            // InstrumentName must not depend on anything that body sets.
            Configuration = BuildConfigurationFileExtension();
            Override = BuildOverrideFileExtension();
            Method = BuildMethodFileExtension();
            Sequence = BuildSequenceFileExtension();
        }

        public abstract string InstrumentName { get; }

        //----------------------------------------------------------------------------------------------------
        public string Configuration { get; }
        public string Method { get; }
        public string Override { get; }
        public string Sequence { get; }

        //----------------------------------------------------------------------------------------------------
        protected const string DEFAULT_CONFIG_EXTENSION = "Config";
        protected const string DEFAULT_METHOD_EXTENSION = "Method";
        protected const string DEFAULT_OVERRIDE_EXTENSION = "Override";
        protected const string DEFAULT_SEQUENCE_EXTENSION = "Seq";

        //----------------------------------------------------------------------------------------------------
        protected string GetFileExtension(string extension) => $"{InstrumentName}.{extension}";
        public abstract string BuildConfigurationFileExtension();
        public abstract string BuildMethodFileExtension();
        public abstract string BuildOverrideFileExtension();
        public abstract string BuildSequenceFileExtension();
    }
}
