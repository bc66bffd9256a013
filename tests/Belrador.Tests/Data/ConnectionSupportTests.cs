/*
 * Checks that ConnectionModel and ConnectionSupport find the data source path inside the quoted
 * provider connection string of an Entity Framework connection string. It also checks that
 * replacing that path changes nothing else. Every string comes from one template through
 * string.Format, so the expected result of a change is the same template filled with the new path.
 * No file is created; the temp paths are only text.
 */
using System.IO;
using Belrador.Common.Data.Connections;
using Xunit;

namespace Belrador.Tests.Data
{
    /// <summary>
    /// Reading and replacing the database file of an Entity Framework connection string.
    /// </summary>
    public class ConnectionSupportTests
    {
        /// <summary>
        /// {0} is where the database file path goes. The escaped quotes mark off the inner provider
        /// connection string, which has to be parsed out of the outer one.
        /// </summary>
        private const string EntityConnectionString =
            "metadata=res://*/Reports.csdl|res://*/Reports.ssdl|res://*/Reports.msl;provider=System.Data.SqlServerCe.4.0;" +
            "provider connection string=\"data source={0}\"";

        /// <summary>
        /// The directory is derived from the file path, so the expected DatabaseDirectory is
        /// exactly the folder that holds Reports.sdf.
        /// </summary>
        private static readonly string _DatabaseDirectory = Path.Combine(Path.GetTempPath(), "BelradorReports");
        private static readonly string _DatabaseFile = Path.Combine(_DatabaseDirectory, "Reports.sdf");

        [Fact]
        public void ConnectionModel_ReadsDatabaseFileAndDirectoryFromConnectionString()
        {
            var model = new ConnectionModel(string.Format(EntityConnectionString, _DatabaseFile));

            Assert.True(model.IsConnectionString);
            Assert.Equal(_DatabaseFile, model.DatabaseFilePath);
            Assert.Equal(_DatabaseDirectory, model.DatabaseDirectory);
        }

        [Fact]
        public void ChangeConnectionStringDatabaseFile_ReplacesOnlyTheDatabaseFile()
        {
            var newFile = Path.Combine(Path.GetTempPath(), "Other", "New.sdf");

            // Comparing the whole result with the refilled template shows that the metadata and
            // provider parts survive untouched. Reading the path back from the changed string
            // shows the round trip holds.
            var changed = ConnectionSupport.ChangeConnectionStringDatabaseFile(string.Format(EntityConnectionString, _DatabaseFile), newFile);

            Assert.Equal(string.Format(EntityConnectionString, newFile), changed);
            Assert.Equal(newFile, ConnectionSupport.GetDatabaseFilePath(changed));
        }

        [Fact]
        public void ConnectionModel_WithoutDataSource_HasEmptyDatabaseFileAndDirectory()
        {
            // With no data source key, the model is expected to give empty strings, not null.
            var connectionString = "metadata=res://*/Reports.csdl;provider=System.Data.SqlServerCe.4.0;" +
                "provider connection string=\"persist security info=False\"";

            var model = new ConnectionModel(connectionString);

            Assert.Equal(string.Empty, model.DatabaseFilePath);
            Assert.Equal(string.Empty, model.DatabaseDirectory);
        }
    }
}
