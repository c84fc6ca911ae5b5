/*
 * Data module that loads the current SuiteSetting into an AppSuiteData and exposes it under the
 * name "AppSuite". Its create action hands that data to a new AppCreator.
 */
namespace Toolkit.AppSuite
{
	using System;
	using System.Xml.Linq;
	using Toolkit.Suite;
	using YJC.Toolkit.Data;
	using YJC.Toolkit.Sys;
	using YJC.Toolkit.Utility;

	/// <summary>
	/// AppSuite数据模块.
	/// </summary>
	[DataModule("AppSuite", Description = "AppSuite的数据模块", Author = "VALDETEC", CreateDate = "2011-12-05")]
	[ObjectContent("AppSuite", typeof(AppSuiteData))]
	[DataModuleCommand(CloseGesture = "Alt+X")]
	internal class AppSuiteDataModule : BaseActionDataModule
	{
		internal const string REG_NAME = "AppSuite";

		/// <summary>
		/// AppSuiteDataModule的数据.
		/// </summary>
		private AppSuiteData fData;

		[DataModuleData(DataName = "AppSuite")]
		public AppSuiteData AppData
		{
			get { return this.fData; }
		}

		protected override void Load(Router router)
		{
			// Load has to run before DoCreate or CanDoCreate, because both read fData.
			this.fData = new AppSuiteData(SuiteSetting.Current);
		}

		[ActionCommand("生成", Message = "生成成功", IconName = "Images/png/006保存.png")]
		private void DoCreate()
		{
			AppCreator creator = new AppCreator();
			creator.Create(fData);
		}

		[Action]
		private bool CanDoCreate()
		{
			return StringUtil.IsNotEmpty(
				this.fData.SolutionName,
				this.fData.BaseSolutionPath,
				this.fData.ConnectionString
			);
		}
	}
}
