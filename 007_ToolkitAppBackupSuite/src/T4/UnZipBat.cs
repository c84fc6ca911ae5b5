namespace Toolkit.AppBackupSuite.T4
{
    /// <summary>
    /// Class to produce the template output
    /// </summary>
    
    #line 1 "C:\_Project_\_SolutionTemplate_\AppBackupSuite\AppBackupSuite.HostApp.WpfApp\z2\bat\UnZipBat.tt"
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.TextTemplating", "10.0.0.0")]
    public class UnZipBat : BatFileBase
    {
#line hidden
        /// <summary>
        /// Create the template output
        /// </summary>
        public virtual string TransformText()
        {
            // The whole output is one command with no line ending, and it relies on an unzip.build
            // file being present in the working folder.
            this.Write("nant -buildfile:unzip.build");
            return this.GenerationEnvironment.ToString();
        }
    }
    
    #line default
    #line hidden
}
