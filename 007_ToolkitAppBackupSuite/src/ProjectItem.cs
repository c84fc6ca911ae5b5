/*
 * Wraps one .csproj file found under a solution folder. It derives the file's display path, its
 * folder and its project name from the file path. It writes two fixed template outputs, an XSLT
 * file and a project build file, into that folder when checked. New items start checked.
 */
using System.IO;
using System.Reflection;
using System.Text;
using Toolkit.Suite.Utility;
using YJC.Toolkit.Data;
using YJC.Toolkit.Utility;

namespace Toolkit.AppBackupSuite
{
	class ProjectItem:NotifyPropertyObject,ISupportSwitcherCommand
	{
		public const string T4_NAMESPACE = "Toolkit.AppBackupSuite.T4";
		public static readonly Assembly ASSEMBLY=typeof(ProjectItem).Assembly;
		/// <summary>
		/// Both templates are rendered once per type load with no model, so every project receives
		/// identical file contents.
		/// </summary>
		static readonly string XSLT_FILE=T4Util.T4(ASSEMBLY,"XsltFile",T4_NAMESPACE);
        static readonly string NANT_FILE=T4Util.T4(ASSEMBLY,"NantFile",T4_NAMESPACE);
		bool fIsChecked;

		public ProjectItem(string fileName,int rootPathLength)
		{
			FileName = fileName;
			// The +1 skips the separator after the root, e.g. root "C:\Src" (length 6) and
			// "C:\Src\App\App.csproj" give "App\App.csproj" and a SubDirectory of "App".
			DisplayName = fileName.Substring(rootPathLength + 1);
			SubDirectory = Path.GetDirectoryName(DisplayName);
			Directory = Path.GetDirectoryName(fileName);
			ProjectName = Path.GetFileNameWithoutExtension(fileName);
			IsChecked = true;
		}
		public string FileName
		{
			get; private set;
		}
		public string DisplayName
		{
			get; private set;
		}
		public string Directory
		{
			get; private set;
		}
		public string ProjectName
		{
			get; private set;
		}
		public string SubDirectory
		{
			get; private set;
		}
		
		public bool IsChecked
		{
			get
			{
				return fIsChecked;
			}
			set
			{
				if (fIsChecked == value)
				{
					return;
				}
				fIsChecked = value;
				OnPropertyChanged("IsChecked");
			}
		}
		
		public void DoJob()
		{
			if (!IsChecked)
			{
				return;
			}
			FileUtil.SaveFile(Path.Combine(this.Directory,"b.xslt"), XSLT_FILE, Encoding.UTF8);
			FileUtil.SaveFile(Path.Combine(this.Directory,"Project.build"),NANT_FILE,Encoding.UTF8);
		}
	}
}
