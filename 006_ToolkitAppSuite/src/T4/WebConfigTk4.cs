namespace Toolkit.AppSuite.T4
{
	using System.Security;
	using Toolkit.Suite.Utility;

	/// <summary>
	/// Class to produce the template output
	/// </summary>
	[global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.TextTemplating", "10.0.0.0")]
	public class WebConfigTk4 : ApplicationXmlTk4Base
	{
		/// <summary>
		/// Create the template output
		/// </summary>
		public virtual string TransformText()
		{
			// Parm is the screen's data: its database type and connection string.
			this.Write("<?xml version=\"1.0\" encoding=\"utf-8\"?>\r\n<configuration>\r\n  <appSettings>\r\n    <add key=\"DatabaseType\" value=\"");
			this.Write(this.ToStringHelper.ToStringWithCulture(T4Global.Parm.DatabaseType));
			this.Write("\" />\r\n  </appSettings>\r\n  <connectionStrings>\r\n    <add name=\"Default\" connectionString=\"");
			this.Write(this.ToStringHelper.ToStringWithCulture(SecurityElement.Escape((string)T4Global.Parm.ConnectionString)));
			this.Write("\" />\r\n  </connectionStrings>\r\n  <system.web>\r\n    <compilation debug=\"true\" targetFramework=\"3.5\" />\r\n  </system.web>\r\n</configuration>\r\n");
			return this.GenerationEnvironment.ToString();
		}
	}
}
