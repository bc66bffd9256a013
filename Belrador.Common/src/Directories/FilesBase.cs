/*
 * Writes string resources from the subclass's ResourceManager to disk. InstallFile writes to any
 * path, and InstallUnicard writes filename.xml into the calibration folder taken from Paths.
 * Existing files are kept unless an overwrite is asked for.
 */
using System.IO;
using System.Resources;

namespace Belrador.Common.Directories
{
    public abstract class FilesBase<TPaths> where TPaths : IPaths
    {
        public FilesBase(TPaths paths)
        {
            Paths = paths;
        }

        //----------------------------------------------------------------------------------------------------
        protected TPaths Paths { get; }

        //----------------------------------------------------------------------------------------------------
        protected bool DoesUnicardModelExist(string filename)
        {
            // The path is built by plain concatenation, so Paths.Calibration must end with a
            // separator, as PathsBase's folders do.
            if (File.Exists($"{Paths.Calibration}{filename}.xml")) return true;
            return false;
        }

        protected void InstallFile(string filepath, string resourcename, bool overwriteExisting = false)
        {
            // With overwriteExisting set, the file is rewritten on every call. Otherwise an
            // existing file is left as it is.
            if (overwriteExisting)
            {
                File.WriteAllText(filepath, ResourceManager.GetString(resourcename));
            }
            else
            {
                if (!File.Exists(filepath))
                {
                    File.WriteAllText(filepath, ResourceManager.GetString(resourcename));
                }
            }
        }

        /// <summary>
        /// An existing calibration file is never replaced, so repeating the install has no effect.
        /// </summary>
        protected void InstallUnicard(string filename)
        {
            if (!DoesUnicardModelExist(filename))
            {
                CopyUnicardModel(filename);
            }
        }

        protected abstract ResourceManager ResourceManager {get;}

        private void CopyUnicardModel(string filename)
        {
            // The resource name equals the file name without its extension: filename "Model" reads
            // resource "Model" and writes "<Calibration>Model.xml".
            File.WriteAllText($"{Paths.Calibration}{filename}.xml", ResourceManager.GetString(filename));
        }
    }
}
