/*
 * Produces the text of a NAnt build script whose run target deletes Simple.build, rebuilds it by
 * applying the b.xslt stylesheet to ${project}.csproj with a Project parameter, runs that
 * generated build, copies the resulting ${project}.zip into r:\${sln} with overwrite, then deletes
 * the local zip. The ${project} and ${sln} placeholders are left as written here and are resolved
 * by NAnt when the script runs.
 */
namespace Toolkit.AppBackupSuite.T4
{
    /// <summary>
    /// Class to produce the template output
    /// </summary>
    
    #line 1 "C:\_Project_\_SolutionTemplate_\AppBackupSuite\AppBackupSuite.HostApp.WpfApp\z2\bat\NantFile.tt"
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.TextTemplating", "10.0.0.0")]
    public class NantFile : BatFileBase
    {
#line hidden
        /// <summary>
        /// Create the template output
        /// </summary>
        public virtual string TransformText()
        {
            // The step order matters because the copy and the final delete both act on the zip
            // that only exists after the nested nant call has run the freshly generated
            // Simple.build.
            this.Write("<?xml version=\"1.0\" encoding=\"UTF-8\"?>\r\n<project name=\"Simple\" default=\"run\" x" +
                    "mlns:s=\"http://schemas.microsoft.com/developer/msbuild/2003\">\r\n  <property name=" +
                    "\"debug\" value=\"true\"/>\r\n  <target name=\"run\">\r\n    <delete file=\"Simple.build\"" +
                    "/>\r\n    <style style=\"b.xslt\" in=\"${project}.csproj\" out=\"Simple.build\">\r\n      <" +
                    "parameters>\r\n        <parameter name=\"Project\" namespaceuri=\"\" value=\"${project" +
                    "}\"/>\r\n      </parameters>\r\n    </style>\r\n    <nant buildfile=\"Simple.build\">\r\n" +
                    "\r\n    </nant>\r\n    <copy todir=\"r:\\${sln}\" overwrite=\"true\">\r\n      <filese" +
                    "t basedir=\".\">\r\n        <include name=\"${project}.zip\"/>\r\n      </fileset>\r\n    <" +
                    "/copy>\r\n    <delete file=\"${project}.zip\"/>\r\n  </target>\r\n</project>");
            return this.GenerationEnvironment.ToString();
        }
    }
    
    #line default
    #line hidden
}
