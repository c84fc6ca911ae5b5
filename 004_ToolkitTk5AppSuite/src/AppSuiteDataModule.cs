/*
 * Hosts AppSuiteData as a data module with one create action. Load builds the data, which reads
 * the saved settings, and Dispose writes them back, so entries persist between sessions.
 */
using System;
using YJC.Toolkit.Data;
using YJC.Toolkit.Sys;
using YJC.Toolkit.Utility;

namespace Toolkit.Tk5AppSuite
{
	[DataModule("Tk5AppSuite",
			Author = "Dev Team",
			CreateDate = "2014-12-04",
			Description = "生成备份C#工程的nant文件的工具")]
	[DataModuleCommand(CloseGesture = "Alt+D")]
	[ObjectContent("Tk5AppSuite", typeof(AppSuiteData))]
	class AppSuiteDataModule : BaseActionDataModule, IDisposable
	{
		internal const string REG_NAME = "Tk5AppSuite";
		public void Dispose()
		{
			fData.SaveToFile();
		}

		[DataModuleData(DataName = REG_NAME)]
		public AppSuiteData AppData
		{
			get { return fData; }
		}

		protected override void Load(Router router)
		{
			fData = new AppSuiteData();
		}

		[ActionCommand("生成", Message = "生成成功", IconName = "Images/png/006保存.png")]
		void DoCreate()
		{
			fData.CreateSolution();
		}

		[Action]
		bool CanDoCreate()
		{
			// Enabled only when SubProjectName, SolutionName and BasePath are all non-empty, the
			// three parts SolutionPath combines.
			return StringUtil.IsNotEmpty(fData.SubProjectName, fData.SolutionName, fData.BasePath);
		}

		#region fields
		private AppSuiteData fData;
		#endregion
	}
}
