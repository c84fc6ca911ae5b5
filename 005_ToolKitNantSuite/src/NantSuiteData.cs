/*
 * Holds the text shown in the module's form and carries out the deployment. The static Deploy
 * takes a bundled nant.zip, located by GetNewPath inside the module's AppFile\Nant folder, and
 * passes it with the Program Files folder to UnZipFile. It then adds that folder's nant\bin to the
 * machine PATH. Message raises a change notification only when its value actually changes.
 */
using System;
using System.ComponentModel;
using YJC.Toolkit.Utility;
using YJC.Toolkit.Sys;
using System.Windows.Controls;

namespace ToolKit.NantSuite
{
    public class NantSuiteData : NotifyPropertyObject
    {
        private string fMessage = "Nant自动部署工具，单击部署会在你机器上自动部署Nant";
        [Description("说明")]
        [WpfCtrl(WpfCtrlType.TextBox, 10)]
        [FieldLayout(FieldLayout.StackPanel)]
        public string Message
        {
            get { return fMessage; }
            set
            {
                // Comparing first keeps a same-value assignment from raising PropertyChanged, so
                // bound controls are not refreshed for nothing.
                if (fMessage != value)
                {
                    fMessage = value;
                    OnPropertyChanged("Message");
                }
            }
        }
        public static void Deploy()
        {
            string targetPath = Environment.GetEnvironmentVariable("ProgramFiles");
            Toolkit.Suite.Utility.ZipUtil.UnZipFile(targetPath, GetNewPath());
            // Reads the machine-level PATH rather than the process copy; if it is unset the result
            // is null, Format treats it as empty, and the new value then starts with a semicolon.
            string path = Environment.GetEnvironmentVariable("PATH", EnvironmentVariableTarget.Machine);
            // The machine-wide value is read and written back, and the bin folder is appended only
            // when it isn't listed yet, so deploying again adds no second copy.
            string binPath = string.Format("{0}\\nant\\bin", targetPath);
            string newValue = string.Format("{0};{1}", path, binPath);
            // Wrapping both sides in semicolons makes only whole entries match, first and last
            // included: PATH "C:\A;C:\B" is searched as ";C:\A;C:\B;", so a longer entry merely
            // containing binPath does not count, and case is ignored.
            if (string.Format(";{0};", path).IndexOf(";" + binPath + ";", StringComparison.OrdinalIgnoreCase) < 0)
                Environment.SetEnvironmentVariable("PATH", newValue, EnvironmentVariableTarget.Machine);
        }
        private static string GetNewPath()
        {
            return string.Format("{0}\\nant.zip", ModuleUtil.GetFilePath("AppFile\\Nant"));
        }
    }
}
