/*
 * Writes a three-line batch script that changes into the solution path, switches to the drive
 * named by driver, and runs d.bat. Both values come from the shared static T4Global.Parm at the
 * moment TransformText runs, so they must be set before it is called.
 */
namespace Toolkit.AppBackupSuite.T4
{
    /// <summary>
    /// Class to produce the template output
    /// </summary>
    
    #line 1 "C:\_Project_\_SolutionTemplate_\AppBackupSuite\AppBackupSuite.HostApp.WpfApp\z2\bat\ZipFileBat.tt"
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.TextTemplating", "10.0.0.0")]
    public class ZipFileBat : BatFileBase
    {
#line hidden
        /// <summary>
        /// Create the template output
        /// </summary>
        public virtual string TransformText()
        {
            this.Write("cd ");
            
            #line 1 "C:\_Project_\_SolutionTemplate_\AppBackupSuite\AppBackupSuite.HostApp.WpfApp\z2\bat\ZipFileBat.tt"
            // In cmd, cd alone does not change the current drive, which is why the drive-switch
            // line follows it.
            this.Write(this.ToStringHelper.ToStringWithCulture((string)Toolkit.Suite.Utility.T4Global.Parm.slnPath));
            
            #line default
            #line hidden
            this.Write("\r\n");
            
            #line 1 "C:\_Project_\_SolutionTemplate_\AppBackupSuite\AppBackupSuite.HostApp.WpfApp\z2\bat\ZipFileBat.tt"
            this.Write(this.ToStringHelper.ToStringWithCulture((string)Toolkit.Suite.Utility.T4Global.Parm.driver));
            
            #line default
            #line hidden
            // The colon after the driver value makes that line a drive switch, so a driver of "D"
            // yields "D:", and d.bat then runs from there.
            this.Write(":\r\nd.bat\r\n");
            return this.GenerationEnvironment.ToString();
        }
    }
    
    #line default
    #line hidden
}
