/*
 * Exposes one directory path string per kind of application data, and a CreateDirectories
 * operation for those folders.
 */
namespace Belrador.Common.Directories
{
    public interface IPaths
    {
        string ApplicationData { get; }
        string Applications { get; }
        string Calibration { get; }
        string Configuration { get; }
        string Data { get; }
        string Database { get; }
        string Logs { get; }
        string Methods { get; }
        string Sequences { get; }
        string SmartLabs { get; }

        void CreateDirectories();
    }
}
