namespace Toolkit.AppSuite
{
	using System.Data.Common;
	using System.Data.SqlClient;
	using System.IO;
	using System.Xml.Linq;
	using Toolkit.Suite;
	using Toolkit.Suite.Utility;
	using YJC.Toolkit.Data;
	using YJC.Toolkit.Utility;

	/// <summary>
	/// Database, configuration and template helpers of the solution creators.
	/// </summary>
	internal static class SuitUtil
	{
		private const string T4_NAMESPACE = "Toolkit.AppSuite.T4";

		/// <summary>
		/// Creates the database the connection string names when it is not there yet.
		/// </summary>
		public static void CreateSqlDB(AppSuiteData data)
		{
			SqlConnectionStringBuilder builder = new SqlConnectionStringBuilder(data.ConnectionString);
			string dbName = builder.InitialCatalog;
			builder.InitialCatalog = "master";
			using (DbContext context = DbContextConfig.Create("SQL Server2005", "SQL Server", builder.ConnectionString).CreateDbContext())
			{
				DbParameter name = context.DbConnection.CreateCommand().CreateParameter();
				name.ParameterName = "name";
				name.Value = dbName;
				object count = DataSetUtil.ExecuteScalar("SELECT count(*) FROM master.dbo.sysdatabases WHERE name = @name", context, name);
				if (count.Value<int>() == 0)
				{
					// A name can't be a parameter: it is quoted, its closing brackets doubled.
					DataSetUtil.ExecuteNonQuery("CREATE DATABASE [" + dbName.Replace("]", "]]") + "]", context);
				}
			}
		}

		/// <summary>
		/// The Toolkit 3 Web.config: the database type, the solution folder and the connection.
		/// </summary>
		public static string CreateWebConfigTk3(DatabaseType databaseType, string solutionPath, string connectionString)
		{
			XDocument config = new XDocument(
				new XElement("configuration",
					new XElement("appSettings",
						new XElement("add", new XAttribute("key", "DatabaseType"), new XAttribute("value", databaseType)),
						new XElement("add", new XAttribute("key", "SolutionPath"), new XAttribute("value", solutionPath))),
					new XElement("connectionStrings",
						new XElement("add", new XAttribute("name", "Default"), new XAttribute("connectionString", connectionString))),
					new XElement("system.web",
						new XElement("compilation", new XAttribute("debug", "true")))));
			return config.ToString();
		}

		/// <summary>
		/// The output of the T4 class named key, with parm as its T4Global.Parm.
		/// </summary>
		public static string T4(string key, object parm)
		{
			T4Global.Parm = parm;
			return T4Util.T4(typeof(SuitUtil).Assembly, key, T4_NAMESPACE);
		}

		/// <summary>
		/// Saves the text as a well-formed XML file; its folder must exist.
		/// </summary>
		public static void SaveXmlFile(string xml, string file)
		{
			XDocument.Parse(xml).Save(file);
		}
	}
}
