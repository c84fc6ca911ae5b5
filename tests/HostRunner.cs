using System.IO;
using Xunit;
using YJC.Toolkit.Data;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Toolkit.Tests
{
    /// <summary>
    /// Runs the host stand-in in this process, as a user runs it from the command line.
    /// </summary>
    static class HostRunner
    {
        public static string Run(int expectedCode, params string[] args)
        {
            StringWriter output = new StringWriter();
            int code = ToolkitHost.Program.Run(args, output);
            Assert.True(code == expectedCode, string.Format("exit code {0}: {1}", code, output));
            return output.ToString();
        }

        /// <summary>
        /// A connection string to the catalog on the SQL Server stand-in.
        /// </summary>
        public static string Connection(string catalog)
        {
            return "Data Source=localhost;Initial Catalog=" + catalog + ";User ID=sa;Password=";
        }

        /// <summary>
        /// Runs the SQL in the catalog and returns its first value.
        /// </summary>
        public static object Sql(string catalog, string sql)
        {
            using (DbContext context = DbContextConfig.Create("SQL Server", "SQL Server", Connection(catalog)).CreateDbContext())
            {
                return DataSetUtil.ExecuteScalar(sql, context);
            }
        }

        public static void NewDatabase(string catalog)
        {
            Sql("master", string.Format("DROP DATABASE IF EXISTS [{0}]; CREATE DATABASE [{0}]", catalog));
        }

        public static string NewFolder()
        {
            string folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(folder);
            return folder;
        }
    }
}
