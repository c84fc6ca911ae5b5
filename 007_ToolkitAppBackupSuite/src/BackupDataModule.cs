/*
 * Hosts one BackupData that is loaded from the saved settings when the module is built and saved
 * again on Dispose. Its actions refresh the project list or generate the backup files, and
 * CanDoCreate decides when generating is allowed.
 */
using System;
using System.Linq;
using YJC.Toolkit.Sys;
using YJC.Toolkit.Data;

namespace Toolkit.AppBackupSuite
{
	[DataModuleCommand(CloseGesture = "Alt+D")]
	[ObjectContent(REG_NAME, typeof(BackupData))]
	[DataModuleAttribute(REG_NAME, Author = "VALDETEC",CreateDate="2012-01-17", Description = "生成备份C#工程的nant文件的工具")]
	class BackupDataModule:BaseActionDataModule,IDisposable
	{
		internal const string REG_NAME="BackupSuite";
		readonly BackupData fBackupData;

		public BackupDataModule()
		{
			fBackupData = new BackupData();
			fBackupData.LoadFromFile();
		}
		[DataModuleData]
		public BackupData BackupData
		{
			get
			{
				return fBackupData;
			}
		}
		[Action]
		void DoFillProjectList()
		{
			fBackupData.FillSolutionProjects();
		}
		[ActionCommand("执行", Message = "执行成功",IconName="Images/png/006保存.png")]
		void DoCreate()
		{
			fBackupData.CreateBackupFiles();
		}

		[Action]
		bool CanDoCreate()
		{
			// Generating needs both folders set and at least one project checked.
			return YJC.Toolkit.Utility.StringUtil.IsNotEmpty(fBackupData.TempPath, fBackupData.SolutionPath)
				&& fBackupData.BackupProjects.Any(item => item.IsChecked);
		}
		
		public void Dispose()
		{
			fBackupData.SaveToFile();
		}
	}
}
