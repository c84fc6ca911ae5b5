/*
 * Adds a double-click handler to the control named "Error". The handler finds the owning module
 * from the clicked control, takes the current item of that module's error list, and opens the
 * item's file in Notepad through the shell.
 */
using System;
using System.Text;
using YJC.Toolkit.Controls;
using YJC.Toolkit.Utility;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using YJC.Toolkit.Sys;

namespace Toolkit.ErrorSuite
{
    class ErrorSuiteExtension : UIExtension
    {
        protected override void Initialize(FrameworkElement root)
        {
            Control errorCtrl = Finder.FindByName("Error").Convert<Control>();
            errorCtrl.MouseDoubleClick += MouseDoubleClick;
        }

        void MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            IModuleInfo module = UIUtil.GetModuleByLogical(sender);
            if(module != null)
            {
                var errorModule = module.ModuleInstance.DataModule.Convert<ErrorSuiteModule>();
                var errorList = errorModule.ErrorList;
                var errorData = errorList.CurrentItem as ConfigXml;
                // With no row selected, CurrentItem is null, the cast yields null, and the
                // double-click does nothing.
                if (errorData != null) Show(errorData.FileName);
            }
        }

        private static void Show(string fileName)
        {
            // Any failure to start Notepad is swallowed, so the user sees no error. The using
            // block disposes only the Process object, and Notepad keeps running.
            try
            {
                using (System.Diagnostics.Process process = new System.Diagnostics.Process())
                {
                    process.StartInfo.FileName = "notepad.exe";
                    // Embedded quotes are stripped and the whole name is wrapped in quotes, so a
                    // path with spaces stays one argument. A null name becomes an empty pair of
                    // quotes.
                    process.StartInfo.Arguments = "\"" + (fileName ?? string.Empty).Replace("\"", string.Empty) + "\"";
                    process.StartInfo.Verb = "open";
                    process.StartInfo.UseShellExecute = true;
                    process.Start();
                }
            }
            catch
            {
              
            }
        }
    }
}
