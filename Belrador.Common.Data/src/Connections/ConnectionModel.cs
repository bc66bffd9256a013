/*
 * Resolves one constructor argument into a connection string, then reads the database file path
 * and directory out of that string. An argument that starts with "metadata" (case and spaces
 * ignored) is used as the connection string itself. Any other value is treated as a configuration
 * connection-string name and looked up through ConnectionSupport. The path and directory are both
 * derived from the resolved string, so they are computed only after it is set.
 */
namespace Belrador.Common.Data.Connections
{
    public class ConnectionModel
    {
        public ConnectionModel(string nameOrConnectionString)
        {
            IsConnectionString = GetIsNameOrConnectionString(nameOrConnectionString);

            if (IsConnectionString)
            {
                ConnectionString = nameOrConnectionString;
            }
            else
            {
                // DefaultConnectionStringName is set only in this branch, so it stays null when a
                // full connection string was passed.
                DefaultConnectionStringName = nameOrConnectionString;
                ConnectionString = GetDefaultConnectionString();
            }

            DatabaseFilePath = GetDatabaseFilePath();

            DatabaseDirectory = GetDatabaseDirectory();
        }

        public string ConnectionString { get; private set; }

        public string DatabaseFilePath { get; private set; }

        public string DatabaseDirectory { get; private set; }

        public string DefaultConnectionStringName { get; private set; }

        public bool IsConnectionString { get; private set; }

        private string GetDefaultConnectionString() => ConnectionSupport.GetConnectionStringFromConnectionName(DefaultConnectionStringName);

        private string GetDatabaseFilePath() => ConnectionSupport.GetDatabaseFilePath(ConnectionString);

        private string GetDatabaseDirectory() => ConnectionSupport.GetDatabaseDirectory(ConnectionString);

        /// <summary>
        /// For example, "Meta Data=..." becomes "metadata=..." and counts as a connection string,
        /// while a plain name returns false. A null argument throws at ToLower.
        /// </summary>
        private bool GetIsNameOrConnectionString(string nameOrConnectionString)
            => nameOrConnectionString.ToLower().Replace(" ", string.Empty).StartsWith("metadata") ? true : false;
    }
}
