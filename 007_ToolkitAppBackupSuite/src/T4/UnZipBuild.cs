using System.IO;
using System.Runtime.Serialization.Json;
using YJC.Toolkit.Data;
using Toolkit.Suite.Utility;
using System.Xml.Serialization;
using YJC.Toolkit.Sys;
using Toolkit.AppBackupSuite.T4;

namespace Toolkit.AppBackupSuite.T4
{
    using YJC.Toolkit.Data;
    using Toolkit.Suite.Utility;
    using T4 = Toolkit.AppBackupSuite.T4;
    
    /// <summary>
    /// Class to produce the template output
    /// </summary>
    
    #line 1 "UnZipBuild.tt"
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.TextTemplating", "10.0.0.0")]
    public class UnZipBuild : BatFileBase
    {
#line hidden
        /// <summary>
        /// Create the template output
        /// </summary>
        public virtual string TransformText()
        {
            dynamic dynParm = Toolkit.Suite.Utility.T4Global.Parm; 
    dynamic projects = dynParm.Projects;
    dynamic solutionPath1 = dynParm.SolutionPath;
            this.Write("<?xml version=\"1.0\" encoding=\"UTF-8\"?>\r\n<project name=\"Simple\" default=\"run\" xmlns:s=\"http" +
                    "://schemas.microsoft.com/developer/msbuild/2003\">\r\n  <target name=\"run\">\r\n    <at" +
                    "trib normal=\"true\">\r\n      <fileset basedir=\"");
            this.Write(this.ToStringHelper.ToStringWithCulture(global::System.Security.SecurityElement.Escape(solutionPath1)));
            this.Write("\">\r\n        <include name=\"**/*.*\"/>\r\n      </fileset>\r\n    </attrib>\r\n    <unzip " +
                    "zipfile=\"_Deploy.zip\" todir=\"");
            this.Write(this.ToStringHelper.ToStringWithCulture(global::System.Security.SecurityElement.Escape(solutionPath1)));
            this.Write("\\_Deploy\"/>\r\n");
 foreach (dynamic d in projects) {
            this.Write("    <unzip zipfile=\"");
            this.Write(this.ToStringHelper.ToStringWithCulture(global::System.Security.SecurityElement.Escape(d.ProjectName)));
            this.Write(".zip\" todir=\"");
            this.Write(this.ToStringHelper.ToStringWithCulture(global::System.Security.SecurityElement.Escape(d.Directory)));
            this.Write("\"/>\r\n");
 } 
            this.Write("  </target>\r\n</project>");
            return this.GenerationEnvironment.ToString();
        }
    }
}
