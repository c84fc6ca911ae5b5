namespace Toolkit.AppSuite
{
	using System;
	using System.IO;
	using Toolkit.Suite;
	using Toolkit.Suite.Utility;
	using YJC.Toolkit;
	using YJC.Toolkit.Sys;
	using YJC.Toolkit.Utility;

	/// <summary>
	/// Writes the files of one Toolkit version into the new solution.
	/// </summary>
	internal abstract class ToolkitCreator
	{
		public abstract ToolkitVersion Version { get; }

		public abstract bool IsFitFor(StudioVersion version);

		/// <summary>
		/// Unpacks the toolkit's application skeleton into SolutionPath, then hands its lib folder
		/// to the base folder's shared _lib. Any failure returns false.
		/// </summary>
		public virtual bool CreateFiles(AppSuiteData data)
		{
			try
			{
				string zipFile = ModuleUtil.GetFilePath(string.Format(ObjectUtil.SysCulture, @"AppFile\AppSuite\{0}.zip", this.Version), WpfFilePathPosition.Application);
				ZipUtil.UnZipFile(data.SolutionPath, zipFile);
				StudioCreator.Create(data.StudioVer).CreateLib(data);
				return true;
			}
			catch
			{
				return false;
			}
		}

		public static ToolkitCreator Create(ToolkitVersion version)
		{
			switch (version)
			{
				case ToolkitVersion.Toolkit3:
					return new Toolkit3Creator();

				case ToolkitVersion.Toolkit4:
					return new Toolkit4Creator();

				default:
					TkDebug.ThrowImpossibleCode(version);
					return null;
			}
		}
	}

	internal class Toolkit3Creator : ToolkitCreator
	{
		public override ToolkitVersion Version
		{
			get { return ToolkitVersion.Toolkit3; }
		}

		public override bool IsFitFor(StudioVersion version)
		{
			return true;
		}
	}

	/// <summary>
	/// Toolkit 4 needs Visual Studio 2008 or later, and adds Application.xml from its T4 template.
	/// </summary>
	internal class Toolkit4Creator : ToolkitCreator
	{
		public override ToolkitVersion Version
		{
			get { return ToolkitVersion.Toolkit4; }
		}

		public override bool IsFitFor(StudioVersion version)
		{
			return version != StudioVersion.VsStudio2005;
		}

		public override bool CreateFiles(AppSuiteData data)
		{
			if (!base.CreateFiles(data))
			{
				return false;
			}
			string file = Path.Combine(data.SolutionPath, "Web", "Application.xml");
			SuitUtil.SaveXmlFile(SuitUtil.T4("ApplicationXmlTk4", data), file);
			return true;
		}
	}
}
