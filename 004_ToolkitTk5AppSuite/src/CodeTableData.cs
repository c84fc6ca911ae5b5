/*
 * Lists the code tables of a SQL Server database, meaning user tables whose names start with CD_,
 * and fills the pinyin column of the tables the user checks. The connection string lives in the
 * shared SuiteSetting, and setting it rebuilds the list from a new context. GeneratePy walks the
 * checked items and writes CODE_PY for every row of each one.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Data;
using System.Linq;
using Toolkit.Suite;
using YJC.Toolkit.Data;
using YJC.Toolkit.Sys;
using YJC.Toolkit.Utility;

namespace Toolkit.Tk5AppSuite
{
	class CodeTableData : NotifyPropertyObjectWrapper<SuiteSetting>
	{
		public CodeTableData(SuiteSetting source)
			: base(source)
		{
			fList = new ObservableCollection<CodeTableItem>();
			CreateStoredSuite(GetDbContext());
		}

		[FieldLayout(FieldLayout.FullWidth)]
		[Description("数据库连接串")]
		[WpfCtrl(WpfCtrlType.TextBox, 10)]
		[FieldDisplay(Hint = "请填写数据库连接串")]
		public string ConnectionString
		{
			get { return Source.ConnectionString; }
			set
			{
				if (Source.ConnectionString != value)
				{
					Source.ConnectionString = value;
					CreateStoredSuite(GetDbContext());
				}
			}
		}

		[WpfCtrl(WpfCtrlType.ListView, 40)]
		[Description("存储过程")]
		[FieldDisplay(Hint = "请选择存储过程")]
		[FieldLayout(FieldLayout.FullWidth)]
		public ObservableCollection<CodeTableItem> CodeTables
		{
			get
			{
				return fList;
			}
		}

		private DbContext GetDbContext()
		{
			try
			{
				// Any failure while building the context yields null, which leaves the table list
				// empty instead of raising.
				DbContextConfig config = DbContextConfig.Create("SQL Server", "SQL Server", ConnectionString);
				return config.CreateDbContext();
			}
			catch
			{
				return null;
			}
		}

		void CreateStoredSuite(DbContext context)
		{
			// Cleared first so that a changed or bad connection string never shows tables from the
			// previous database.
			fList.Clear();
			if (context == null)
				return;
			DataSet set = new DataSet() { Locale = ObjectUtil.SysCulture };
			using (set)
			using (context)
			using (SqlSelector s = new SqlSelector(context, set))
			{
				try
				{
					// The underscore is escaped to match literally, so CD_CITY is listed and CDX
					// is not. A failing query leaves the list empty.
					s.Select("sysobjects", "select name from sysobjects where xtype = 'U' and name like 'CD\\_%' escape '\\'");
				}
				catch
				{
					return;
				}
				foreach (DataRow r in set.Tables["sysobjects"].Rows)
				{
					CodeTableItem item = new CodeTableItem() { DisplayName = r["name"].ToString() };
					fList.Add(item);
				}
			}
		}

		public void GeneratePy()
		{
			DbContext context = GetDbContext();
			using (context)
			using (DataSet set = new DataSet())
			{
				foreach (var item in fList)
				{
					if (item.IsChecked)
					{
						// Cleared for each item so that every table's data is loaded into an empty
						// set.
						set.Tables.Clear();
						TableResolver resol = new TableResolver(item.DisplayName,"CODE_VALUE",context, set);
						using (resol)
						{
							resol.SetCommands(AdapterCommand.Update);
							resol.Select();
							DataTable table = resol.HostTable;
							foreach (DataRow r in table.Rows)
							{
								// CODE_PY becomes the upper-cased PinYinUtil.GetPyHeader result
								// for CODE_NAME; the table is written back once, after all rows
								// are changed.
								r["CODE_PY"] = PinYinUtil.GetPyHeader(r["CODE_NAME"].ToString(), string.Empty).ToUpper();
							}
							resol.UpdateDatabase();
						}
					}
				}
			}
		}

		public bool IsItemSelected()
		{
			return fList.Any(item => item.IsChecked);
		}

		#region fields
		private readonly ObservableCollection<CodeTableItem> fList;
		#endregion
	}
}
