// Stand-in for SQL Server Compact 4.0, which 005's Repository asks for through EF's
// SqlCeConnectionFactory under the provider invariant name "System.Data.SqlServerCe.4.0". That name
// is handed on to SQLite (System.Data.SQLite and its EF6 provider). A program registers it in its
// App.config:
//   <entityFramework codeConfigurationType="System.Data.SqlServerCe.SqlCeConfiguration, System.Data.SqlServerCe" />
using System.Data.Common;
using System.Data.Entity;
using System.Data.Entity.Core.Common;
using System.Data.Entity.Infrastructure;
using System.Data.SQLite;
using System.Data.SQLite.EF6;
using System.IO;

namespace System.Data.SqlServerCe
{
    public class SqlCeConfiguration : DbConfiguration
    {
        private const string SqlCeInvariantName = "System.Data.SqlServerCe.4.0";
        private const string SQLiteInvariantName = "System.Data.SQLite";

        public SqlCeConfiguration()
        {
            SetProviderFactory(SqlCeInvariantName, SQLiteFactory.Instance);
            // Registered after the SQL CE name, so a SQLite connection resolves to the SQLite name.
            SetProviderFactory(SQLiteInvariantName, SQLiteFactory.Instance);
            SetProviderServices(SQLiteInvariantName, (DbProviderServices)SQLiteProviderFactory.Instance.GetService(typeof(DbProviderServices)));
            SetMigrationSqlGenerator(SQLiteInvariantName, () => new SQLiteMigrationSqlGenerator());
            Loaded += (sender, args) => args.ReplaceService<IDbConnectionFactory>(
                (factory, key) => factory is SqlCeConnectionFactory ? new SqlCeDataSourceConnectionFactory(factory) : factory);
        }
    }

    /// <summary>
    /// SqlCeConnectionFactory writes "Data Source=&lt;name&gt;.sdf; &lt;base connection string&gt;", so a base
    /// string with its own Data Source names it twice; SQL CE took the last one, SQLite refuses the
    /// repeat. This keeps the last one, as a path of this machine. Like SQL CE, the database then
    /// enforces foreign keys, lets one connection write while another reads (SQLite's write-ahead
    /// log), which the upgrade steps do, and reads a value as its column's type (SQL CE converts
    /// the text 'True' that an upgrade step writes into a bit column; SQLite stores it as text).
    /// </summary>
    internal class SqlCeDataSourceConnectionFactory : IDbConnectionFactory
    {
        private readonly IDbConnectionFactory _factory;

        public SqlCeDataSourceConnectionFactory(IDbConnectionFactory factory)
        {
            _factory = factory;
        }

        public DbConnection CreateConnection(string nameOrConnectionString)
        {
            var connection = _factory.CreateConnection(nameOrConnectionString);
            // A repeated key keeps its last value here.
            var builder = new DbConnectionStringBuilder { ConnectionString = connection.ConnectionString };
            builder["Data Source"] = ((string)builder["Data Source"]).Replace('\\', Path.DirectorySeparatorChar);
            builder["Foreign Keys"] = true;
            builder["Journal Mode"] = "Wal";
            builder["Flags"] = "Default, NoVerifyTypeAffinity";
            connection.ConnectionString = builder.ConnectionString;
            return connection;
        }
    }
}
