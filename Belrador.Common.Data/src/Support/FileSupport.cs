/*
 * Creates a new database file by copying a blank template. The copy happens only when the template
 * exists and is non-empty and the target is not already a non-empty file. The four-argument
 * overload joins each directory and name with a backslash and passes the full paths to the
 * two-path overload. Exceptions from the copy are caught and reported as false rather than thrown.
 */
using System;
using System.IO;

namespace Belrador.Common.Data.Support
{
    public static class FileSupport
    {
        public static bool CreateNewDatabaseFromBlankDatabase(string blankDatabaseFullPath, string newDatabaseFullPath)
        {

            return CanNewDatabaseBeInstalled(blankDatabaseFullPath, newDatabaseFullPath)
                ? InstallBlankDatabaseAtLocation(blankDatabaseFullPath, newDatabaseFullPath) : false;
        }

        public static bool CreateNewDatabaseFromBlankDatabase(string blankDatabaseDirectoryPath, string blankDatabaseName,
            string newDatabaseDirectoryPath, string newDatabaseName)
        {
            string blankDatabaseFullPath = GetFullPath(blankDatabaseDirectoryPath, blankDatabaseName);
            string newDatabaseFullPath = GetFullPath(newDatabaseDirectoryPath, newDatabaseName);

            return CreateNewDatabaseFromBlankDatabase(blankDatabaseFullPath, newDatabaseFullPath);
        }

        private static bool CanNewDatabaseBeInstalled(string blankDatabaseFullPath, string newDatabaseFullPath)
        {
            // An existing but zero-length target counts as absent, so the copy below may overwrite
            // it.
            return DoesDatabaseExist(blankDatabaseFullPath)
                   && !DoesDatabaseExist(newDatabaseFullPath)
                ? true
                : false;
        }

        private static bool DoesDatabaseExist(string directoryPath, string fileName)
        {
            string fullPath = GetFullPath(directoryPath, fileName);

            return DoesDatabaseExist(fullPath);
        }

        private static bool DoesDatabaseExist(string fullPath)
        {
            // A file counts as a database only when it exists and is at least one byte long.
            return (!File.Exists(fullPath)) || GetIsDatabaseEmpty(fullPath)
                ? false
                : true;
        }

        public static string GetFullPath(string directoryPath, string fileName)
        {
            // For example, "C:\data" and "app.sdf" give "C:\data\app.sdf".
            return $@"{directoryPath}\{fileName}";
        }

        private static bool GetIsDatabaseEmpty(string fullPath, long minimumSize = 1)
        {
            try
            {
                FileInfo fileInfo = new FileInfo(fullPath);

                return fileInfo.Length >= minimumSize
                    ? false
                    : true;
            }
            catch (Exception)
            {
                // A missing file is already reported by the existence check,
                // so the exception is ignored here.
            }

            // Reached only when reading the length throws, in which case the file is treated as
            // not empty.
            return false;
        }



        private static bool InstallBlankDatabaseAtLocation(string blankDatabaseFullPath, string newDatabaseFullPath)
        {
            try
            {
                // Overwrite is enabled so that an empty file at the target, which
                // CanNewDatabaseBeInstalled allows, is replaced.
                File.Copy(blankDatabaseFullPath, newDatabaseFullPath, true);

                return true;
            }
            catch (Exception)
            {

            }

            // Any exception from the copy, such as a missing target directory or denied access,
            // ends here and returns false.
            return false;
        }
    }
}
