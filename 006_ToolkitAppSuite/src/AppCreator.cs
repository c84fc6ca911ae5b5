/*
 * Runs one full generation for an AppSuiteData. It first picks a toolkit creator and checks that
 * it supports the chosen Visual Studio version. It then builds the database, the toolkit files and
 * the Visual Studio files in that order, and reports each outcome in a message box. Any exception
 * ends the run and shows only its message.
 */
namespace Toolkit.AppSuite
{
	using System;
	using System.Windows;
	using YJC.Toolkit.Utility;

	/// <summary>
	/// 生成操作 Invoke Type: SyncUI.
	/// </summary>
	internal class AppCreator
	{
		private const string ERROR_TITLE = "错误";

		public DatabaseCreator DbCreator { get; private set; }

		public StudioCreator StudioCreator { get; private set; }

		public ToolkitCreator TkCreator { get; private set; }

		public void Create(AppSuiteData data)
		{
			try
			{
				this.TkCreator = ToolkitCreator.Create(data.ToolkitVer);
				// The pairing is checked before any creator runs, so an unsupported choice stops
				// before the database or any file is touched.
				if (!this.TkCreator.IsFitFor(data.StudioVer))
				{
					var msg = string.Format(ObjectUtil.SysCulture, "选择{0}在对应的{1}下不支持", data.ToolkitVer, data.StudioVer);
					MessageBox.Show(msg, ERROR_TITLE, MessageBoxButton.OK, MessageBoxImage.Error);
					return;
				}

				this.DbCreator = DatabaseCreator.Create(data.DatabaseType);
				this.StudioCreator = StudioCreator.Create(data.StudioVer);

				if (!this.DbCreator.CreateDb(data))
				{
					// The run stops only on an explicit No; otherwise the toolkit files are still
					// generated.
					bool goOn = MessageBox.Show("数据库生成错误，需要继续吗？", ERROR_TITLE, MessageBoxButton.YesNo, MessageBoxImage.Question) != MessageBoxResult.No;
					if (!goOn)
					{
						return;
					}
				}

				if (!this.TkCreator.CreateFiles(data))
				{
					bool goOn = MessageBox.Show("Toolkit文件生成错误，需要继续吗？", ERROR_TITLE, MessageBoxButton.YesNo, MessageBoxImage.Question) != MessageBoxResult.No;
					if (!goOn)
					{
						return;
					}
				}

				// The Visual Studio step comes last, and its result is only reported.
				if (this.StudioCreator.CreateFiles(data))
				{
					MessageBox.Show("生成完毕！", "成功", MessageBoxButton.OK, MessageBoxImage.Information);
				}
				else
				{
					MessageBox.Show("Visual Studio文件生成错误。", ERROR_TITLE, MessageBoxButton.OK, MessageBoxImage.Error);
				}
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.Message);
			}
		}
	}
}
