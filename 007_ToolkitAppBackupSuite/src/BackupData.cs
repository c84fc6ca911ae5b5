/*
 * Keeps the backup settings, a solution folder and a temp folder, which are saved to and loaded
 * from an XML file beside the application. It lists every .csproj file under the solution folder
 * as a checkable item, and rebuilds that list whenever the solution path changes.
 * CreateBackupFiles then writes per-project build files for the checked items. It writes
 * Save.build and d.bat into the solution folder. It maps drive r: to the temp folder and writes
 * the unzip build and batch files under r:\<solution folder name>.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.IO;
using System.Text;
using System.Xml;
using Toolkit.Suite.Utility;
using YJC.Toolkit.Sys;
using YJC.Toolkit.Utility;
using YJC.Toolkit.Xml;

namespace Toolkit.AppBackupSuite
{
	class BackupData:NotifyPropertyObject
	{
		/// <summary>
		/// Resolved once when the type is first used, so every instance reads and writes the same
		/// settings file.
		/// </summary>
		static readonly string SAVE_PATH = ModuleUtil.GetFilePath(@"SuiteSetting\backupSetting.xml", WpfFilePathPosition.Application);

		string fTempPath;
		string fSolutionPath;
		string fSlnName;
		readonly ObservableCollection<ProjectItem> fBackupProjects;

		public BackupData()
		{
			fBackupProjects = new ObservableCollection<ProjectItem>();
			// With no solution path yet this only clears the list and returns, so a new instance
			// starts with an empty project list.
			FillSolutionProjects();
		}
		[XmlAttribute]
		[Description("解决方案目录")]
		[FieldLayout(FieldLayout.FullColumn)]
		[WpfCtrl(WpfCtrlType.TextFilePath, 20)]
		[FieldDisplay(Hint="请选择位置")]
		public string SolutionPath
		{
			get
			{
				return fSolutionPath;
			}
			set
			{
				if (fSolutionPath != value)
				{
					fSolutionPath = value;
					// The list is rebuilt before the change is raised, so anything reacting to
					// SolutionPath already sees the new projects.
					FillSolutionProjects();
					OnPropertyChanged("SolutionPath");
				}
			}
		}
		[FieldDisplay(Hint="请选择位置")]
		[XmlAttribute]
		[Description("临时目录")]
		[FieldLayout(FieldLayout.FullColumn)]
		[WpfCtrl(WpfCtrlType.TextFilePath, 10)]
		public string TempPath
		{
			get
			{
				return fTempPath;
			}
			set
			{
				if (fTempPath != value)
				{
					fTempPath = value;
					OnPropertyChanged("TempPath");
				}
			}
		}
		[Description("工程")]
		[FieldLayout(FieldLayout.FullColumn)]
		[WpfCtrl(WpfCtrlType.MultiSelectTreeView, 30)]
		[FieldDisplay(Hint = "请选择要备份的工程")]
		public IList<ProjectItem> BackupProjects
		{
			get
			{
				return fBackupProjects;
			}
		}

		public void FillSolutionProjects()
		{
			fBackupProjects.Clear();
			string[] projectFiles=null;
			// An empty or missing folder leaves the list empty rather than failing.
			if (string.IsNullOrEmpty(fSolutionPath) || !Directory.Exists(fSolutionPath))
			{
				return;
			}
            // Any exception from the recursive search also leaves the list empty, so a folder that
            // cannot be fully walked shows no projects.
            try
            {
                projectFiles=Directory.GetFiles(fSolutionPath, "*.csproj", SearchOption.AllDirectories);
            }
            catch
            {
            	return;
            }

			// Passed to each item so it can strip the solution prefix; for example, a root of
			// "C:\Src" has length 6.
			var rootLength = fSolutionPath.Length;
			foreach (var projectFile in projectFiles)
			{
				var item = new ProjectItem(projectFile,rootLength);
				fBackupProjects.Add(item);
			}
			// Raised after the refill so views bound to BackupProjects read the whole new list.
			OnPropertyChanged("BackupProjects");
		}
		
		public void CreateBackupFiles()
		{
			// The last segment of the solution path, e.g. "D:\Work\MySln" gives "MySln"; it names
			// the folder under r:\ and is passed to the templates.
			fSlnName = Path.GetFileName(fSolutionPath);
			foreach (var item in fBackupProjects)
			{
				if (item.IsChecked)
				{
					// Each checked project gets its b.xslt and Project.build written into its own
					// folder before Save.build, which covers only those checked projects.
					item.DoJob();
				}
			}
			T4Util.T4VerifySaveFile(
				ProjectItem.ASSEMBLY,
				"SaveBuild",
				new {
					Projects=fBackupProjects.ToList().FindAll(item => item.IsChecked),
					SlnName = fSlnName
				},
				Path.Combine(SolutionPath, "Save.build"),
				ProjectItem.T4_NAMESPACE,
				Encoding.UTF8);
			// Only points at the temp folder after the subst commands below have run, so nothing
			// is written here before them.
			var localPath = Path.Combine(@"r:\", fSlnName);
			T4Util.T4VerifySaveFile(
				ProjectItem.ASSEMBLY,
				"BatFile",
				new {
                	TempPath=TempPath,
                	SlnName=fSlnName
                },
                Path.Combine(SolutionPath,"d.bat"),
                ProjectItem.T4_NAMESPACE,
                null
                );

			// The drive must be mapped before the unzip and batch files are written under r:\,
			// since localPath points there. A mapping left from an earlier run is removed first,
			// and the folder is quoted so a path with spaces stays one argument.
			DosUtil.Command("subst r: /d");
			DosUtil.Command("subst r: \"" + TempPath + "\"");
			T4Util.T4VerifySaveFile(
				ProjectItem.ASSEMBLY,
				"UnZipBuild",
				new {
					Projects=fBackupProjects.ToList().FindAll(item => item.IsChecked),
					SolutionPath=SolutionPath
				},
                Path.Combine(localPath,"unzip.build"),
                ProjectItem.T4_NAMESPACE,
				Encoding.UTF8);
            // Takes the text before the first colon as the drive, e.g. "D:\Work\MySln" gives "D";
            // the path must contain a drive letter.
            var drive = fSolutionPath.Substring(0, fSolutionPath.IndexOf(':'));
            T4Util.T4VerifySaveFile(
                ProjectItem.ASSEMBLY,
                "ZipFileBat",
                new
                {
                    slnPath=fSolutionPath,
                    driver=drive
                },
               Path.Combine(localPath,"00ZipFile.bat"),
                ProjectItem.T4_NAMESPACE,
                null
                );
			// This template gets no model, so its output does not depend on the settings.
			T4Util.T4VerifySaveFile(
				ProjectItem.ASSEMBLY,
				"UnZipBat",
				null,
                Path.Combine(localPath,"02UnZipFile.bat"),
                ProjectItem.T4_NAMESPACE,
                null
                );
			// The model here is the r:\ folder path string itself, not an object with named
			// members.
			T4Util.T4VerifySaveFile(
				ProjectItem.ASSEMBLY,
				"CopyFileBat",
				localPath,
                Path.Combine(localPath,"01CopyFile.bat"),
                ProjectItem.T4_NAMESPACE,
                null
                );
		}

		public void SaveToFile()
		{
			// The settings folder may not exist on first save, so it is created before the writer
			// opens the file.
			FileUtil.ConfirmPath(Path.GetDirectoryName(SAVE_PATH));
			using (var writer = XmlWriter.Create(SAVE_PATH))
			{
				writer.WriteXml(this);
			}
		}

		public void LoadFromFile()
		{
			// With no saved file, the properties keep their defaults and the project list stays
			// empty.
			if (File.Exists(SAVE_PATH))
			{
				using (var reader = XmlUtil.GetXmlReader(SAVE_PATH))
				{
					reader.ReadCompleteXml(ToolkitConst.ROOT_NODE, this);
				}
			}
		}
	}
}
