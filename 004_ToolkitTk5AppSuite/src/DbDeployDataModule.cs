/*
 * Hosts DbDeployData as a data module whose single action deploys the checked modules to the
 * entered database.
 */
using YJC.Toolkit.Data;
using YJC.Toolkit.Sys;
using YJC.Toolkit.Utility;

namespace Toolkit.Tk5AppSuite
{
	[DataModule("Tk5DbDeploySuite",
			Author = "Dev Team",
			CreateDate = "2014-12-09",
			Description = "生成备份C#工程的nant文件的工具")]
	[DataModuleCommand(CloseGesture = "Alt+D")]
	[ObjectContent("Tk5DbDeploySuite", typeof(DbDeployData))]
	class DbDeployDataModule : BaseActionDataModule
	{
		internal const string REG_NAME = "Tk5DbDeploySuite";
		[DataModuleData(DataName = REG_NAME)]
		public DbDeployData AppData
		{
			get { return fData; }
		}

		protected override void Load(Router router)
		{
			fData = new DbDeployData();
		}

		[ActionCommand("分发数据库", Message = "生成成功", IconName = "Images/png/006保存.png")]
		void DoCreate()
		{
			fData.DeployDb();
		}

		[Action]
		bool CanDoCreate()
		{
			// Enabled only with a non-empty connection string and at least one checked file;
			// FindIndex returns -1 when none is checked.
			return StringUtil.IsNotEmpty(fData.ConnectionString)&&
				fData.DeployFiles.FindIndex((ck)=>ck.IsChecked)>=0;
		}

		#region fields
		private DbDeployData fData;
		#endregion
	}
}
