/*
 * Visual Studio 2008 generator. It supports Toolkit 3 through SuitUtil.CreateWebConfigTk3 and
 * Toolkit 4 through the "WebConfigTk4" template. The base class then writes Web.config and the
 * "Sln2008" solution.
 */
namespace Toolkit.AppSuite
{
	using System.Windows;
	using Toolkit.AppSuite.T4;
	using Toolkit.Suite;
	using YJC.Toolkit.Sys;
	using YJC.Toolkit.Utility;

	internal class Studio2008Creator : StudioCreator
	{
		private string fWebConfigString;

		public override string WebConfigString
		{
			get { return this.fWebConfigString; }
		}

		public override string SlnKey
		{
			get { return "Sln2008"; }
		}

		public override bool CreateFiles(AppSuiteData data)
		{
			switch (data.ToolkitVer)
			{
				case ToolkitVersion.Toolkit3:
					this.fWebConfigString = SuitUtil.CreateWebConfigTk3(data.DatabaseType, data.SolutionPath, data.ConnectionString);
					break;

				case ToolkitVersion.Toolkit4:
					this.fWebConfigString = SuitUtil.T4("WebConfigTk4", data);
					break;

				default:
					return false;
			}

			// This line is reached only after the switch has filled fWebConfigString; unknown
			// versions have already returned false.
			return base.CreateFiles(data);
		}
	}
}
