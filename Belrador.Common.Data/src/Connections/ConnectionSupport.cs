/*
 * Static helpers that fetch a named connection string from application configuration and pull a
 * database file path and directory out of a connection string. GetDatabaseDirectory builds on
 * GetDatabaseFilePath, and ChangeConnectionStringDatabaseFile uses GetDatabaseFilePath to find the
 * text it replaces.
 */
using System;
using System.Configuration;
using System.Data.Common;
using System.IO;

namespace Belrador.Common.Data.Connections
{
    public static class ConnectionSupport
    {

        public static string GetConnectionStringFromConnectionName(string connectionStringName)
        {
            // The indexer returns null for an unknown name, so reading ConnectionString from it
            // throws.
            string connectionString = ConfigurationManager.ConnectionStrings[connectionStringName].ConnectionString;

            // Passing the value through DbConnectionStringBuilder returns it in the builder's
            // normalized key=value form rather than verbatim.
            return
                new DbConnectionStringBuilder
                {
                    ConnectionString = connectionString
                }.ConnectionString;
        }

        public static string ChangeConnectionStringDatabaseFile(string connectionstring, string filepath)
        {
            string existingFilePath = GetDatabaseFilePath(connectionstring);

            // String.Replace swaps every occurrence of the old path text, not only the one in the
            // data source entry.
            return connectionstring.Replace(existingFilePath, filepath);
        }

        public static string GetDatabaseFilePath(string connectionstring)
        {
            string[] semicolon = new string[] { ";" };
            string[] equalsign = new string[] { "=" };

            DbConnectionStringBuilder dbConnectionBuilder = new DbConnectionStringBuilder();
            dbConnectionBuilder.ConnectionString = connectionstring;

            // Only a value that is itself a key=value list beginning with a data source entry
            // matches, because each matching value is split again on semicolons below.
            foreach (string value in dbConnectionBuilder.Values)
            {
                if (value.ToLower().Replace(" ", string.Empty).StartsWith("datasource="))
                {
                    string[] splits = value.Split(semicolon, StringSplitOptions.RemoveEmptyEntries);

                    foreach (string part in splits)
                    {
                        if (part.ToLower().Replace(" ", string.Empty).StartsWith("datasource="))
                        {
                            // "Data Source=C:\db\app.sdf" splits into "Data Source" and
                            // "C:\db\app.sdf", and the second piece is returned. Spaces after the
                            // equals sign are kept, and a path containing '=' is cut at that sign.
                            return part.Split(equalsign, StringSplitOptions.RemoveEmptyEntries)[1];
                        }
                    }
                }
            }

            // No data source gives an empty path, and GetDatabaseDirectory then an empty directory.
            return string.Empty;
        }


        public static string GetDatabaseDirectory(string connectionstring)
        {
            string filePath = GetDatabaseFilePath(connectionstring);
            // Path.GetDirectoryName turns "C:\db\app.sdf" into "C:\db". The length check keeps an
            // empty path from reaching it.
            return filePath.Length == 0 ? string.Empty : Path.GetDirectoryName(filePath);
        }
    }
}
