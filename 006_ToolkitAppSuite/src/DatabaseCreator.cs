/*
 * Base for the database step. Create maps SqlServer and Oracle to their subclasses and returns
 * null for any other value.
 */
namespace Toolkit.AppSuite
{
	using System.Windows;
	using YJC.Toolkit.Utility;

	using System.Data.SqlClient;
	using Toolkit.Suite;

	internal abstract class DatabaseCreator
	{
		/// <summary>
		/// A false result makes AppCreator ask whether to continue.
		/// </summary>
		public abstract bool CreateDb(AppSuiteData data);

		public static DatabaseCreator Create(DatabaseType type)
		{
			switch (type)
			{
				case DatabaseType.SqlServer:
					return new SqlDbCreator();

				case DatabaseType.Oracle:
					return new OracleDbCreator();

				default:
					return null;
			}
		}
	}
}
