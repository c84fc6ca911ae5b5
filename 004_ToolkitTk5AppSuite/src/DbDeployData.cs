/*
 * Deploys database content from packaged modules to a single SQL Server connection string. The
 * module list comes from DeploySuiteData.CreateZipFiles when the object is built. DeployDb
 * optionally creates the system database first and then deploys each checked module in list order.
 */
using System.Collections.Generic;
using System.ComponentModel;
using YJC.Toolkit.Sys;
using YJC.Toolkit.Utility;

namespace Toolkit.Tk5AppSuite
{
	class DbDeployData : NotifyPropertyObject
	{
		public DbDeployData()
		{
			fDeployFiles = DeploySuiteData.CreateZipFiles();
		}

		[Description("数据库连接串")]
		[FieldDisplay(Hint = "请填写数据库连接串")]
		[FieldLayout(FieldLayout.FullWidth)]
		[WpfCtrl(WpfCtrlType.TextBox, 30)]
		public string ConnectionString
		{
			get { return fConnectionString; }
			set
			{
				if (fConnectionString != value)
				{
					fConnectionString = value;
					OnPropertyChanged("ConnectionString");
				}
			}
		}

		[FieldLayout]
		[Description("初始化数据库")]
		[WpfCtrl(WpfCtrlType.CheckBox, 70)]
		[FieldDisplay]
		public bool SysDbDeploy
		{
			get { return fSysDbDeploy; }
			set
			{
				if (fSysDbDeploy != value)
				{
					fSysDbDeploy = value;
					OnPropertyChanged("SysDbDeploy");
				}
			}
		}

		[WpfCtrl(WpfCtrlType.ListView, 100)]
		[FieldDisplay(Hint = "请选择所需模块")]
		[Description("选择要分发的模块")]
		[FieldLayout(FieldLayout.FullWidth)]
		public List<DeployZipFile> DeployFiles
		{
			get { return fDeployFiles; }
			set
			{
				if (fDeployFiles != value)
				{
					fDeployFiles = value;
					OnPropertyChanged("DeployFiles");
				}
			}
		}

		public void DeployDb()
		{
			// Creation comes first, before any module is deployed to the same connection string.
			if (fSysDbDeploy)
				Utility.CreateSqlDB(ConnectionString);

			// Unchecked files are skipped; with none checked, only the optional creation step
			// runs.
			foreach (var item in DeployFiles)
			{
				if (item.IsChecked)
				{
					DeployUtil.DeployDb(item.FileName, ConnectionString);
				}
			}
		}

		#region fields
		private List<DeployZipFile> fDeployFiles;
		private bool fPropertyName;
		private bool fSysDbDeploy;
		private string fConnectionString;
		#endregion
	}
}
