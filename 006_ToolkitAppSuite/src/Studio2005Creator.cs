/*
 * Visual Studio 2005 generator. For Toolkit 3 it builds the Web.config text from the database
 * type, the solution path and the connection string. It then lets the base class write Web.config
 * and the "Sln2005" solution. Any other toolkit version returns false.
 */
namespace Toolkit.AppSuite
{
	using System.Windows;
	using Toolkit.AppSuite.T4;
	using Toolkit.Suite;
	using YJC.Toolkit.Sys;
	using YJC.Toolkit.Utility;

	internal class Studio2005Creator : StudioCreator
	{
		private string fWebConfigString;

		public override string WebConfigString
		{
			get { return this.fWebConfigString; }
		}

		public override string SlnKey
		{
			get { return "Sln2005"; }
		}

		public override bool CreateFiles(AppSuiteData data)
		{
			switch (data.ToolkitVer)
			{
				case ToolkitVersion.Toolkit3:
					// This field must be set before base.CreateFiles runs, because the base reads
					// it through WebConfigString.
					this.fWebConfigString = SuitUtil.CreateWebConfigTk3(data.DatabaseType, data.SolutionPath, data.ConnectionString);
					return base.CreateFiles(data);

				case ToolkitVersion.Toolkit4:
					return false;

				default:
					return false;
			}
		}
	}
}
