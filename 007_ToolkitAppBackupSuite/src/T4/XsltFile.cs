/*
 * Emits an XSLT stylesheet that, applied to an MSBuild project file, produces a NAnt script whose
 * run target first runs clean to delete {$Project}.zip and then zips the project's source files
 * into it. The Project parameter it declares matches the one passed by the style step in
 * NantFile's script, which names b.xslt as its stylesheet. Fixed includes cover *.csproj,
 * Project.build, b.xslt and the xml folder, and .scc files are excluded.
 */
namespace Toolkit.AppBackupSuite.T4
{
    /// <summary>
    /// Class to produce the template output
    /// </summary>
    
    #line 1 "C:\_Project_\_SolutionTemplate_\AppBackupSuite\AppBackupSuite.HostApp.WpfApp\z2\bat\XsltFile.tt"
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.TextTemplating", "10.0.0.0")]
    public class XsltFile : BatFileBase
    {
#line hidden
        /// <summary>
        /// Create the template output
        /// </summary>
        public virtual string TransformText()
        {
            // {$Project} is an attribute value template, so Project "App" yields App.zip. Every
            // child of an ItemGroup that has an Include attribute is matched. The empty template
            // drops BootstrapperPackage, Reference, AppDesigner and ProjectReference items, while
            // any other item falls to the "*" template, which turns its Include value into an
            // include line. For example, <Compile Include="Main.cs"/> becomes <include
            // name="Main.cs"/>.
            this.Write("<?xml version=\"1.0\" encoding=\"UTF-8\"?>\r\n" +
                    "<xsl:stylesheet version=\"1.0\" xmlns:xsl=\"http://www.w3.org/1999/XSL/Transform\" xmlns:s=\"http://schemas.microsoft.com/developer/msbuild/2003\">\r\n" +
                    "  <xsl:param name=\"Project\"/>\r\n" +
                    "  <xsl:output method=\"xml\" version=\"1.0\" encoding=\"UTF-8\" indent=\"yes\"/>\r\n" +
                    "  <xsl:template match=\"/\">\r\n" +
                    "    <project name=\"Simple\" default=\"run\">\r\n" +
                    "      <property name=\"debug\" value=\"true\"/>\r\n" +
                    "      <target name=\"clean\" description=\"remove all generated files\">\r\n" +
                    "        <delete file=\"{$Project}.zip\"/>\r\n" +
                    "      </target>\r\n" +
                    "      <target name=\"run\" depends=\"clean\">\r\n" +
                    "        <zip zipfile=\"{$Project}.zip\">\r\n" +
                    "          <fileset basedir=\".\">\r\n" +
                    "            <include name=\"*.csproj\"/>\r\n" +
                    "            <include name=\"Project.build\"/>\r\n" +
                    "            <include name=\"b.xslt\"/>\r\n" +
                    "            <include name=\"xml\\**.*\"/>\r\n" +
                    "            <exclude name=\"**.scc\"/>\r\n" +
                    "            <xsl:apply-templates select=\"/s:Project/s:ItemGroup/*[@Include]\"/>\r\n" +
                    "          </fileset>\r\n" +
                    "        </zip>\r\n" +
                    "      </target>\r\n" +
                    "    </project>\r\n" +
                    "  </xsl:template>\r\n" +
                    "  <xsl:template match=\"s:BootstrapperPackage|s:Reference|s:AppDesigner|s:ProjectReference\"/>\r\n" +
                    "  <xsl:template match=\"*\">\r\n" +
                    "    <xsl:apply-templates select=\"@Include\"/>\r\n" +
                    "  </xsl:template>\r\n" +
                    "  <xsl:template match=\"@Include\">\r\n" +
                    "    <include name=\"{.}\"/>\r\n" +
                    "  </xsl:template>\r\n" +
                    "</xsl:stylesheet>");
            return this.GenerationEnvironment.ToString();
        }
    }
    
    #line default
    #line hidden
}
