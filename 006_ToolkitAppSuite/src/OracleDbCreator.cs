/*
 * Oracle step: it does no work and always reports success.
 */
namespace Toolkit.AppSuite
{
	using System.Windows;
	using YJC.Toolkit.Utility;

	internal class OracleDbCreator : DatabaseCreator
	{
		public override bool CreateDb(AppSuiteData data)
		{
			return true;
		}
	}
}
