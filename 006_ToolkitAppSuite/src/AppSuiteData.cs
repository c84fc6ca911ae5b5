/*
 * Wraps a SuiteSetting for editing in a WPF form. Each property reads and writes straight through
 * to the wrapped source. Attributes give each property a control kind, a hint and a sort number
 * from 100 to 700. SolutionPath has no storage of its own and is derived from BaseSolutionPath and
 * SolutionName. For that reason, the setters of those two raise its change notification.
 */
namespace Toolkit.AppSuite
{
	using System.ComponentModel;
	using System.IO;
	using Toolkit.Suite;
	using YJC.Toolkit.Sys;
	using YJC.Toolkit.Utility;

	internal class AppSuiteData : NotifyPropertyObjectWrapper<SuiteSetting>
	{
		public AppSuiteData(SuiteSetting source)
			: base(source)
		{
		}

		[FieldLayout]
		[FieldDecoder("DatabaseType")]
		[Description("数据库类型")]
		[FieldDisplay(Hint = "请选择数据库类型")]
		[WpfCtrl(WpfCtrlType.Radios, 100)]
		public DatabaseType DatabaseType
		{
			get
			{
				return this.Source.DatabaseType;
			}

			set
			{
				this.Source.DatabaseType = value;
			}
		}

		[FieldLayout]
		[FieldDecoder("StudioVersion")]
		[Description("VS版本")]
		[FieldDisplay(Hint = "请选择VS版本")]
		[WpfCtrl(WpfCtrlType.Radios, 200)]
		public StudioVersion StudioVer
		{
			get
			{
				return this.Source.StudioVer;
			}

			set
			{
				this.Source.StudioVer = value;
			}
		}

		[FieldLayout]
		[FieldDecoder("ToolkitVersion")]
		[Description("Toolkit版本")]
		[FieldDisplay(Hint = "请选择Toolkit版本")]
		[WpfCtrl(WpfCtrlType.Radios, 300)]
		public ToolkitVersion ToolkitVer
		{
			get
			{
				return this.Source.ToolkitVer;
			}

			set
			{
				this.Source.ToolkitVer = value;
			}
		}

		[FieldLayout(FieldLayout.LeftField)]
		[Description("解决方案")]
		[FieldDisplay(Hint = "请填写解决方案")]
		[WpfCtrl(WpfCtrlType.TextBox, 400)]
		public string SolutionName
		{
			get
			{
				return this.Source.SolutionName;
			}

			set
			{
				this.Source.SolutionName = value;
				// SolutionPath is computed from this value, so bindings to it must be told to
				// refresh.
				this.OnPropertyChanged("SolutionPath");
			}
		}

		[FieldLayout(FieldLayout.LeftField)]
		[Description("数据库连接串")]
		[FieldDisplay(Hint = "请填写数据库连接串")]
		[WpfCtrl(WpfCtrlType.TextBox, 500)]
		public string ConnectionString
		{
			get
			{
				return this.Source.ConnectionString;
			}

			set
			{
				this.Source.ConnectionString = value;
			}
		}

		[FieldLayout(FieldLayout.LeftField)]
		[Description("基准路径")]
		[FieldDisplay(Hint = "请选择基准路径")]
		[WpfCtrl(WpfCtrlType.FolderSelect, 600)]
		public string BaseSolutionPath
		{
			get
			{
				return this.Source.BaseSolutionPath;
			}

			set
			{
				this.Source.BaseSolutionPath = value;
				// Same reason as in SolutionName: the derived path shown in the label changes with
				// this value.
				this.OnPropertyChanged("SolutionPath");
			}
		}

		[FieldLayout(FieldLayout.LeftField)]
		[Description("")]
		[FieldDisplay(Format = "在路径{0}下创建", Hint = "")]
		[WpfCtrl(WpfCtrlType.Label, 700)]
		public string SolutionPath
		{
			get
			{
				try
				{
					// For example, base path "D:\Work" and name "MyApp" give "D:\Work\MyApp",
					// which is the folder the creators write into.
					return Path.Combine(this.Source.BaseSolutionPath, this.Source.SolutionName);
				}
				catch
				{
					// Path.Combine throws on a null part or an invalid path, so the label shows an
					// empty text instead of failing while the form is only partly filled in.
					return string.Empty;
				}
			}
		}
	}
}
