/*
 * Hosts CodeTableData over the current SuiteSetting and offers one action that writes pinyin into
 * the checked code tables.
 */
using YJC.Toolkit.Data;
using YJC.Toolkit.Sys;
using YJC.Toolkit.Utility;

namespace Toolkit.Tk5AppSuite
{
	[DataModule("Tk5CodeTableSuite",
			Author = "Dev Team",
			CreateDate = "2015-01-19",
			Description = "AppDeploy的数据模块")]
	[DataModuleCommand(CloseGesture = "Alt+D")]
	[ObjectContent("Tk5CodeTableSuite", typeof(CodeTableData))]
	class CodeTableDataModule : BaseActionDataModule
	{
		internal const string REG_NAME = "Tk5CodeTableSuite";
		
		[DataModuleData(DataName = REG_NAME)]
		public CodeTableData CodeTable
		{
			get { return fData; }
		}

		protected override void Load(Router router)
		{
			fData = new CodeTableData(Toolkit.Suite.SuiteSetting.Current);
		}

		[ActionCommand("生成拼音", Message = "拼音生成成功", IconName = "Images/png/006保存.png")]
		void DoCreate()
		{
			fData.GeneratePy();
		}

		[Action]
		bool CanDoCreate()
		{
			// Enabled only while at least one listed table is checked.
			return fData.IsItemSelected();
		}

		#region fields
		private CodeTableData fData;
		#endregion
	}
}
