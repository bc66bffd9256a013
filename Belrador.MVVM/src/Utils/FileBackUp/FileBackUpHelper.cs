using System;
using System.IO;

namespace Belrador.MVVM.Utils.FileBackUp
{
    /// <summary>
    /// Copies one file to a backup beside it: the file's path with the backup extension appended
    /// (Default.cfg becomes Default.cfg.BackUp). A backup overwrites the previous one.
    /// </summary>
    public sealed class FileBackUpHelper
    {
        #region Private Fields
        private readonly string _FilePath;
        private readonly string _BackUpFilePath;
        #endregion Private Fields

        #region Constructors
        public FileBackUpHelper(string filePath, string backUpExtension)
        {
            _FilePath = filePath;
            _BackUpFilePath = filePath + backUpExtension;
        }
        #endregion Constructors

        #region Methods
        /// <summary>
        /// Copies the file to its backup. Returns false, without throwing, when the file is missing
        /// or cannot be copied.
        /// </summary>
        public bool BackUp()
        {
            try
            {
                File.Copy(_FilePath, _BackUpFilePath, true);
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }
        #endregion Methods
    }
}
