namespace Toolkit.AppSuite.T4
{
	using System.Security;
	using Toolkit.Suite.Utility;

	/// <summary>
	/// Class to produce the template output
	/// </summary>
	[global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.TextTemplating", "10.0.0.0")]
	public class ApplicationXmlTk4 : ApplicationXmlTk4Base
	{
		/// <summary>
		/// Create the template output
		/// </summary>
		public virtual string TransformText()
		{
			// Parm is the screen's data: the application's name and its database.
			this.Write("<?xml version=\"1.0\" encoding=\"utf-8\"?>\r\n<Toolkit>\r\n  <Application Name=\"");
			this.Write(this.ToStringHelper.ToStringWithCulture(SecurityElement.Escape((string)T4Global.Parm.SolutionName)));
			this.Write("\">\r\n    <Database Type=\"");
			this.Write(this.ToStringHelper.ToStringWithCulture(T4Global.Parm.DatabaseType));
			this.Write("\" ConnectionString=\"");
			this.Write(this.ToStringHelper.ToStringWithCulture(SecurityElement.Escape((string)T4Global.Parm.ConnectionString)));
			this.Write("\" />\r\n  </Application>\r\n</Toolkit>\r\n");
			return this.GenerationEnvironment.ToString();
		}
	}
}
