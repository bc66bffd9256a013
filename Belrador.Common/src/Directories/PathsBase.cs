/*
 * Builds a folder tree as plain strings. SmartLabs sits on the install disk, Applications and Data
 * sit under SmartLabs, and the remaining folders sit under ApplicationData, which each subclass
 * provides. Every part ends with a backslash and is joined without a separator, so each part must
 * keep its trailing backslash. CreateDirectories makes any of these folders that are missing.
 */
using System.IO;

namespace Belrador.Common.Directories
{
    public abstract class PathsBase : IPaths
    {
        /// <summary>
        /// The install disk must end with a backslash, because SMARTLABS is appended to it
        /// directly.
        /// </summary>
        public PathsBase(string installDisk = "C:\\")
        {
            _InstallDisk = installDisk;
        }

        private readonly string _InstallDisk = "C:\\";

        //----------------------------------------------------------------------------------------------------
        private const string APPLICATIONS = "Applications\\";
        private const string DATA = "Data\\";
        private const string DATABASE = "Database\\";
        private const string SMARTLABS = "SmartLabs\\";

        //----------------------------------------------------------------------------------------------------
        protected const string CALIBRATION = "Calibration\\";
        protected const string CONFIGURATION = "Configuration\\";
        protected const string METHODS = "Methods\\";
        protected const string SEQUENCES = "Sequences\\";
        protected const string LOGS = "Logs\\";

        //----------------------------------------------------------------------------------------------------
        public string Database => Combine(ApplicationData, DATABASE);
        public string Applications => Combine(SmartLabs, APPLICATIONS);
        public string Calibration => Combine(ApplicationData, CALIBRATION);
        public string Sequences => Combine(ApplicationData, SEQUENCES);
        public string Configuration => Combine(ApplicationData, CONFIGURATION);
        public string Data => Combine(SmartLabs, DATA);
        public string Methods => Combine(ApplicationData, METHODS);
        public string Logs => Combine(ApplicationData, LOGS);
        public string SmartLabs => DiskCombine(SMARTLABS);

        //----------------------------------------------------------------------------------------------------
        public abstract string ApplicationData { get; }

        //----------------------------------------------------------------------------------------------------
        public virtual void CreateDirectories()
        {
            CreateDirectory(SmartLabs);
            CreateDirectory(Applications);
            CreateDirectory(Data);
            CreateDirectory(ApplicationData);
            CreateDirectory(Methods);
            CreateDirectory(Sequences);
            CreateDirectory(Calibration);
            CreateDirectory(Configuration);
            CreateDirectory(Database);
            CreateDirectory(Logs);
        }

        //----------------------------------------------------------------------------------------------------
        protected string Combine(string prefix, string suffix) => $"{prefix}{suffix}";
        protected void CreateDirectory(string path)
        {
            if (!Directory.Exists(path))
            {
                Directory.CreateDirectory(path);
            }
        }

        protected string DiskCombine(string path) => $"{_InstallDisk}{path}";
    }
}
