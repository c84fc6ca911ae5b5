/*
 * Base for the Visual Studio files. Subclasses supply the Web.config text and a solution template
 * key. CreateFiles writes Web.config and then the .sln, and turns any exception into false. Create
 * picks the subclass for each StudioVersion.
 */
namespace Toolkit.AppSuite
{
	using System;
	using System.IO;
	using System.Windows;
	using Toolkit.Suite;
	using YJC.Toolkit;
	using YJC.Toolkit.Sys;
	using YJC.Toolkit.Utility;

	internal abstract class StudioCreator
	{
		public abstract string WebConfigString { get; }

		public abstract string SlnKey { get; }

		public virtual bool CreateFiles(AppSuiteData data)
		{
			try
			{
				this.CreateWebConfig(data);
				this.CreateSln(data);
				return true;
			}
			catch
			{
				return false;
			}
		}

		public virtual void CreateWebConfig(AppSuiteData data)
		{
			// For example, SolutionPath "D:\Work\MyApp" gives "D:\Work\MyApp\Web\Web.config".
			string file = Path.Combine(data.SolutionPath, "Web", "Web.config");
			SuitUtil.SaveXmlFile(this.WebConfigString, file);
		}

		public virtual void CreateSln(AppSuiteData data)
		{
			// The solution template is filled with a new upper-case GUID on every run.
			string content = SuitUtil.T4(this.SlnKey, Guid.NewGuid().ToString().ToUpper(ObjectUtil.SysCulture));
			string file = Path.Combine(data.SolutionPath, data.SolutionName + ".sln");
			FileUtil.SaveFile(file, content);
		}

		public void CreateLib(AppSuiteData data)
		{
			string tkFolder = Path.Combine(data.SolutionPath, "lib");
			string libPath = Path.Combine(data.BaseSolutionPath, "_lib");
			// The first solution under a base path moves its lib folder to the shared "_lib".
			// Later solutions delete their own copy because "_lib" already exists.
			if (!Directory.Exists(libPath))
			{
				Directory.Move(tkFolder, libPath);
			}
			else
			{
				Directory.Delete(tkFolder, true);
			}
		}

		public static StudioCreator Create(StudioVersion version)
		{
			switch (version)
			{
				case StudioVersion.VsStudio2005:
					return new Studio2005Creator();

				case StudioVersion.VsStudio2008:
					return new Studio2008Creator();

				case StudioVersion.VsStudio2010:
					return new Studio2010Creator();

				default:
					TkDebug.ThrowImpossibleCode(version);
					return null;
			}
		}
	}
}
