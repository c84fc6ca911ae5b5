// Stand-in for the framework's data access. The provider "SQL Server" reaches the SQL Server
// stand-in (MariaDB, stubs/sqlserver) through MySqlConnector with the suites' SQL Server
// connection strings, and maps the few T-SQL forms MariaDB lacks.
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;
using System.Text.RegularExpressions;
using MySqlConnector;

namespace YJC.Toolkit.Data
{
    public class DbContextConfig
    {
        private readonly string fProviderName;
        private readonly string fConnectionString;

        private DbContextConfig(string providerName, string connectionString)
        {
            fProviderName = providerName;
            fConnectionString = connectionString;
        }

        public static DbContextConfig Create(string dialect, string providerName, string connectionString)
        {
            return new DbContextConfig(providerName, connectionString);
        }

        public DbContext CreateDbContext()
        {
            if (fProviderName != "SQL Server")
            {
                throw new NotSupportedException("No database stand-in for the provider " + fProviderName);
            }
            SqlConnectionStringBuilder sqlServer = new SqlConnectionStringBuilder(fConnectionString);
            MySqlConnectionStringBuilder builder = new MySqlConnectionStringBuilder
            {
                Server = sqlServer.DataSource,
                Database = sqlServer.InitialCatalog,
                UserID = sqlServer.UserID,
                Password = sqlServer.Password,
                ConnectionTimeout = (uint)sqlServer.ConnectTimeout,
                CharacterSet = "utf8mb4"
            };
            return new DbContext(new MySqlConnection(builder.ConnectionString));
        }
    }

    /// <summary>
    /// One connection to a database; it opens on first use.
    /// </summary>
    public class DbContext : IDisposable
    {
        private static readonly Regex SYS_DATABASES = new Regex(@"\bmaster\.dbo\.sysdatabases\b", RegexOptions.IgnoreCase);
        private static readonly Regex SYS_OBJECTS = new Regex(@"\bfrom\s+sysobjects\b", RegexOptions.IgnoreCase);
        private static readonly Regex PROCEDURE_HEADER = new Regex(@"\bcreate\s+procedure\s+(\S+)\s+as\b", RegexOptions.IgnoreCase);

        internal DbContext(DbConnection connection)
        {
            DbConnection = connection;
        }

        public DbConnection DbConnection { get; private set; }

        internal DbCommand CreateCommand(string sql, IEnumerable<DbParameter> parameters)
        {
            if (DbConnection.State != ConnectionState.Open)
            {
                DbConnection.Open();
            }
            DbCommand command = DbConnection.CreateCommand();
            command.CommandText = ToMariaDb(sql);
            if (parameters != null)
            {
                foreach (DbParameter parameter in parameters)
                {
                    command.Parameters.Add(parameter);
                }
            }
            return command;
        }

        internal DbParameter CreateParameter(string name, object value)
        {
            DbParameter parameter = DbConnection.CreateCommand().CreateParameter();
            parameter.ParameterName = name;
            parameter.Value = value ?? DBNull.Value;
            return parameter;
        }

        /// <summary>
        /// Fills the DataSet's table of that name with the query's rows.
        /// </summary>
        internal DataTable Fill(DataSet dataSet, string tableName, string sql, IEnumerable<DbParameter> parameters)
        {
            using (DbCommand command = CreateCommand(sql, parameters))
            using (MySqlDataAdapter adapter = new MySqlDataAdapter((MySqlCommand)command))
            {
                adapter.Fill(dataSet, tableName);
            }
            return dataSet.Tables[tableName];
        }

        /// <summary>
        /// The T-SQL system views become information_schema rows, and a procedure's "AS" header
        /// MariaDB's parameter list.
        /// </summary>
        private static string ToMariaDb(string sql)
        {
            sql = SYS_DATABASES.Replace(sql, "(SELECT SCHEMA_NAME AS name FROM information_schema.SCHEMATA) AS sysdatabases");
            sql = SYS_OBJECTS.Replace(sql, "FROM (SELECT TABLE_NAME AS name, 'U' AS xtype FROM information_schema.TABLES "
                + "WHERE TABLE_SCHEMA = DATABASE() AND TABLE_TYPE = 'BASE TABLE') AS sysobjects");
            return PROCEDURE_HEADER.Replace(sql, "CREATE PROCEDURE $1()");
        }

        public void Dispose()
        {
            DbConnection.Dispose();
        }
    }
}
