/*
 * SQL Server step: reports success unless SuitUtil.CreateSqlDB throws.
 */
namespace Toolkit.AppSuite
{
	using System.Windows;
	using YJC.Toolkit.Utility;

	internal class SqlDbCreator : DatabaseCreator
	{
		public override bool CreateDb(AppSuiteData data)
		{
			SuitUtil.CreateSqlDB(data);
			return true;
		}
	}
}
