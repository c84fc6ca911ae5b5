namespace Toolkit.AppSuite.T4
{
	using Toolkit.Suite.Utility;

	/// <summary>
	/// Class to produce the template output
	/// </summary>
	[global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.TextTemplating", "10.0.0.0")]
	public class Sln2008 : ApplicationXmlTk4Base
	{
		/// <summary>
		/// Create the template output
		/// </summary>
		public virtual string TransformText()
		{
			// The web site project of the solution, under the GUID passed as Parm.
			this.Write("\r\nMicrosoft Visual Studio Solution File, Format Version 10.00\r\n# Visual Studio 2008\r\nProject(\"{E24C65DC-7377-472B-9ABA-BC803B73C61A}\") = \"Web\", \"Web\\\", \"{");
			this.Write(this.ToStringHelper.ToStringWithCulture(T4Global.Parm));
			this.Write("}\"\r\n\tProjectSection(WebsiteProperties) = preProject\r\n\t\tDebug.AspNetCompiler.VirtualPath = \"/Web\"\r\n\t\tDebug.AspNetCompiler.PhysicalPath = \"Web\\\"\r\n\tEndProjectSection\r\nEndProject\r\nGlobal\r\nEndGlobal\r\n");
			return this.GenerationEnvironment.ToString();
		}
	}
}
