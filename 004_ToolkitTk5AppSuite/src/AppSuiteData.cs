/*
 * Holds the settings for creating a web application solution from packaged templates, and it
 * carries out that creation. The constructor takes defaults from the current SuiteSetting and
 * overlays them with values saved in a roaming XML file. Only then does it decide whether the
 * connection string should follow the solution name. Property setters announce the derived
 * SolutionPath and, while auto-update is on, rewrite the catalog in the connection string.
 * CreateSolution unpacks archives, renders Razor templates with this object as model and can
 * create the database.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data.SqlClient;
using System.IO;
using System.Text;
using System.Xml;
using Toolkit.Suite;
using YJC.Toolkit.Sys;
using YJC.Toolkit.Utility;
using YJC.Toolkit.Xml;

namespace Toolkit.Tk5AppSuite
{
	class AppSuiteData:NotifyPropertyObject
	{
		public AppSuiteData()
		{
			SuiteSetting setting = SuiteSetting.Current;
			fBasePath = setting.BaseSolutionPath;
			fConnectionString = setting.ConnectionString;
			fOutputLib = true;

			fSolutionName = setting.SolutionName;
			fGenerateDb=true;

			// Loading must come before the auto-update check, so that the flag is judged against
			// the saved connection string and solution name rather than the defaults.
			LoadFromFile();
			AutoUpdateConnectionStr= CanAutoUpdateConnectionString();
		}

		[WpfCtrl(WpfCtrlType.InputByDir, 400)]
		[FieldDisplay(Hint = "请选择基准路径")]
		[FieldLayout(FieldLayout.FullWidth)]
		[XmlElement]
		[Description("基准路径")]
		public string BasePath
		{
			get { return fBasePath; }
			set
			{
				if (fBasePath != value)
				{
					fBasePath = value;
					// SolutionPath is derived from BasePath, SolutionName and SubProjectName, so
					// each of their setters also raises its change notice.
					OnPropertyChanged("BasePath");
					OnPropertyChanged("SolutionPath");
				}
			}
		}
		[WpfCtrl(WpfCtrlType.TextBox, 100)]
		[FieldDisplay(Hint = "请填写解决方案")]
		[FieldLayout]
		[XmlAttribute]
		[Description("解决方案")]
		public string SolutionName
		{
			get { return fSolutionName; }
			set
			{
				if (fSolutionName != value)
				{
					fSolutionName = value;
					OnPropertyChanged("SolutionName");
					OnPropertyChanged("SolutionPath");
					// The flag was computed against the old name, so a renamed solution carries
					// its catalog along (catalog Demo with name Demo renamed to Shop gives catalog
					// Shop), while a catalog set by hand stays as it is.
					if (AutoUpdateConnectionStr)
					{
						UpdateConnectionString();
						OnPropertyChanged("ConnectionString");
					}
				}
			}
		}
		
		[WpfCtrl(WpfCtrlType.TextBox, 200)]
		[FieldDisplay(Hint = "请填写")]
		[FieldLayout]
		[XmlAttribute]
		[Description("子项名称")]
		public string SubProjectName
		{
			get { return fSubProjectName; }
			set
			{
				if (fSubProjectName != value) {
					fSubProjectName = value;
					OnPropertyChanged("SubProjectName");
					OnPropertyChanged("SolutionPath");
				}
			}
		}

		[WpfCtrl(WpfCtrlType.TextBox, 300)]
		[FieldDisplay(Hint = "请填写数据库连接串")]
		[FieldLayout(FieldLayout.FullWidth)]
		[XmlElement]
		[Description("数据库连接串")]
		public string ConnectionString
		{
			get { return fConnectionString; }
			set
			{
				if (fConnectionString != value)
				{
					fConnectionString = value;
					// An edited catalog that differs from the solution name is kept; auto-update
					// resumes once it matches again.
					AutoUpdateConnectionStr = CanAutoUpdateConnectionString();
					OnPropertyChanged("ConnectionString");
				}
			}
		}
		
		/// <summary>
		/// True while the connection string is empty or its Initial Catalog equals SolutionName. It
		/// is recomputed only in the constructor and the ConnectionString setter.
		/// UpdateConnectionString writes the field directly and sets the catalog to the name, which
		/// keeps the flag true.
		/// </summary>
		internal bool AutoUpdateConnectionStr { get; private set; }

		[WpfCtrl(WpfCtrlType.CheckBox, 500)]
		[FieldDisplay]
		[FieldLayout]
		[XmlAttribute]
		[Description("是否输出Lib")]
		public bool OutputLib
		{
			get { return fOutputLib; }
			set {
				if (fOutputLib != value)
				{
					fOutputLib = value;
					OnPropertyChanged("OutputLib");
				}
			}
		}

		[WpfCtrl(WpfCtrlType.CheckBox, 600)]
		[FieldDisplay]
		[FieldLayout]
		[XmlAttribute]
		[Description("是否生成数据库")]
		public bool GenerateDb
		{
			get { return fGenerateDb; }
			set {
				if (fGenerateDb != value)
				{
					fGenerateDb = value;
					OnPropertyChanged("GenerateDb");
				}
			}
		}

		[WpfCtrl(WpfCtrlType.Label, 700)]
		[FieldDisplay(Format = "在路径{0}下创建", Hint = "")]
		[FieldLayout(FieldLayout.FullWidth)]
		[Description("")]
		public string SolutionPath
		{
			get {
				try
				{
					// Path.Combine throws on a null part, so while any of the three is null this
					// returns empty. That happens, for example, with SubProjectName before it is
					// entered or loaded.
					return Path.Combine(fBasePath, fSolutionName, fSubProjectName);
				}
				catch
				{
					return string.Empty;
				}
			}
		}

		[XmlAttribute]
		public bool IncludeSource
		{
			get { return fIncludeSource; }
			set
			{
				if (fIncludeSource != value)
				{
					fIncludeSource = value;
					OnPropertyChanged("IncludeSource");
				}
			}
		}

		[XmlAttribute]
		[FieldDisplay]
		[FieldLayout]
		[Description("是否生成Nant文件")]
		[WpfCtrl(WpfCtrlType.CheckBox, 610)]
		public bool GenerateNantFile
		{
			get { return fGenerateNantFile; }
			set
			{
				if (fGenerateNantFile != value)
				{
					fGenerateNantFile = value;
					OnPropertyChanged("GenerateNantFile");
				}
			}
		}

		/// <summary>
		/// An empty string counts as tied to the solution name, so the first name typed fills in
		/// the catalog. Otherwise the parsed Initial Catalog must equal SolutionName exactly, case
		/// included.
		/// </summary>
		private bool CanAutoUpdateConnectionString()
		{
			if (string.IsNullOrEmpty(fConnectionString))
				return true;
			try
			{
				SqlConnectionStringBuilder builder = new SqlConnectionStringBuilder(fConnectionString);
				return builder.InitialCatalog == fSolutionName;
			}
			catch (ArgumentException)
			{
				// A string not in key=value form, e.g. one still being typed, is left as it is.
				return false;
			}
		}

		/// <summary>
		/// Sets Initial Catalog to SolutionName, starting from a localhost sa login with a
		/// 30-second timeout when no string exists yet. For example, name Demo on an empty string
		/// gives Data Source localhost, Initial Catalog Demo, User ID sa. Callers reach this only
		/// while AutoUpdateConnectionStr is true, so a non-empty string has already parsed once.
		/// </summary>
		private void UpdateConnectionString()
		{
			SqlConnectionStringBuilder builder;
			if (string.IsNullOrEmpty(fConnectionString))
			{
				builder = new SqlConnectionStringBuilder();
				builder.UserID = "sa";
				builder.Password = string.Empty;
				builder.DataSource = "localhost";
				builder.ConnectTimeout = 30;
			}
			else
			{
				builder = new SqlConnectionStringBuilder(fConnectionString);
			}
			builder.InitialCatalog = fSolutionName;
			fConnectionString = builder.ToString();
		}

		public void CreateSolution()
		{
			if (string.IsNullOrEmpty(SolutionPath))
				return;

			// Fresh project GUIDs are made on each run, and CreateRazorData exposes them as
			// WebGuid and RazorGuid.
			fWebProjectGuid = Guid.NewGuid();
			fRazorProjectGuid = Guid.NewGuid();
			if (!Directory.Exists(SolutionPath))
				Directory.CreateDirectory(SolutionPath);

			// The AppTool5_0 archive is unpacked into SolutionPath first; then the web project,
			// Application.xml and Razor project files are rendered with this object as model.
			string appZipName = Utility.GetAppSuiteZipFileName("AppTool5_0");
			Utility.UnZipFile(SolutionPath, appZipName);

			Utility.ExecuteRazorNotOverwrite("WebProject.cshtml", this, string.Format(@"WebSite\{0}.csproj", SubProjectName), Encoding.UTF8);
			Utility.ExecuteRazorNotOverwrite("ApplicationXml.cshtml", this, @"Xml\Application.xml", Encoding.UTF8);
			Utility.ExecuteRazorNotOverwrite("RazorProject.cshtml", this, string.Format(ObjectUtil.SysCulture, @"Xml\{0}.Razor.csproj",fSubProjectName), Encoding.UTF8);

			if (fOutputLib)
			{
				// The library archive is unpacked to BasePath\_lib\tk5, outside any one solution
				// folder.
				string libPath = Path.Combine(fBasePath, @"_lib\tk5");
				Utility.UnZipFile(libPath, Utility.GetAppSuiteZipFileName("AppLib5_0"));
			}

			string slnName = Path.Combine(fBasePath, fSolutionName, fSolutionName + ".sln");
			// The solution file is rendered only when BasePath\SolutionName\SolutionName.sln is
			// missing, so a second sub project under the same solution leaves it as it is.
			if (!File.Exists(slnName))
			{
				Utility.ExecuteRazorNotOverwrite("Solution.cshtml", this, string.Format(ObjectUtil.SysCulture, @"..\{0}.sln", fSolutionName), Encoding.UTF8);
			}

			// File names carry SubProjectName. For example, Demo gives a-Demo.bat, a-DemoFull.bat,
			// MakeDemo.build, MakeDemoFull.build, b-copyDemo.bat and CopyDemo.build. The batch
			// files are written as ASCII.
			if (fGenerateNantFile)
			{
				Utility.ExecuteRazor("WebBat.cshtml", this, string.Format(ObjectUtil.SysCulture, @"..\Server.NANT\a-{0}.bat", fSubProjectName), Encoding.ASCII);
				Utility.ExecuteRazor("WebFullBat.cshtml", this, string.Format(ObjectUtil.SysCulture, @"..\Server.NANT\a-{0}Full.bat", fSubProjectName), Encoding.ASCII);
				Utility.ExecuteRazor("WebNant.cshtml", this, string.Format(ObjectUtil.SysCulture, @"..\Server.NANT\Make{0}.build", fSubProjectName));
				Utility.ExecuteRazor("WebFullNant.cshtml", this, string.Format(ObjectUtil.SysCulture, @"..\Server.NANT\Make{0}Full.build", fSubProjectName));

				Utility.ExecuteRazor("CopyWebBat.cshtml", this, string.Format(ObjectUtil.SysCulture, @"..\Server.NANT\b-copy{0}.bat", fSubProjectName), Encoding.ASCII);
				Utility.ExecuteRazor("CopyWebNant.cshtml", this, string.Format(ObjectUtil.SysCulture, @"..\Server.NANT\Copy{0}.build", fSubProjectName));
			}

			// The database is created last, after all files, using the connection string as it
			// stands.
			if (fGenerateDb)
				Utility.CreateSqlDB(ConnectionString);
		}

		#region SaveData + LoadData
		public void SaveToFile()
		{
			// The settings folder is ensured first so that XmlWriter.Create can open the file
			// inside it.
			FileUtil.ConfirmPath(Path.GetDirectoryName(SAVE_PATH));
			XmlWriter writer = XmlWriter.Create(SAVE_PATH);
			using (writer)
			{
				XmlUtil.WriteXml(writer, this);
			}
		}

		/// <summary>
		/// Shared by SaveToFile and LoadFromFile, so settings written on save are read back by the
		/// next constructor.
		/// </summary>
		private static readonly string SAVE_PATH = ModuleUtil.GetFilePath(@"SuiteSetting\tk5appsuite.xml", WpfFilePathPosition.RoamingPath);

		public void LoadFromFile()
		{
			// With no saved file, the SuiteSetting defaults set in the constructor stay.
			if (File.Exists(SAVE_PATH))
			{
				XmlReader reader = XmlUtil.GetXmlReader(SAVE_PATH);
				using (reader)
				{
					XmlUtil.ReadCompleteXml(reader, ToolkitConst.ROOT_NODE, this);
				}
			}
		}
		#endregion

		/// <summary>
		/// Gives the template values as strings, with the GUIDs in brace format and upper case;
		/// these are the GUIDs set by the latest CreateSolution.
		/// </summary>
		public Dictionary<string, string> CreateRazorData()
		{
			Dictionary<string, string> dict = new Dictionary<string, string>()
			{
				{"SolutionName", SolutionName},
				{"SubProjectName",SubProjectName},
				{"ConnectionString",ConnectionString},
				{"SolutionPath", SolutionPath},
				{"RazorGuid",fRazorProjectGuid.ToString("B").ToUpper()},
				{"WebGuid", fWebProjectGuid.ToString("B").ToUpper()},
			};
			return dict;
		}

		#region fields
		private bool fGenerateNantFile;
		private bool fIncludeSource;
		private bool fGenerateDb;
		private bool fOutputLib;
		private string fConnectionString;
		private string fSubProjectName;
		private string fSolutionName;
		private string fBasePath;
		private Guid fRazorProjectGuid;
		private Guid fWebProjectGuid;
		#endregion
	}
}
