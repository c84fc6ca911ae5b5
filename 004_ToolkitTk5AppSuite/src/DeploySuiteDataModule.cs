/*
 * Data module registered as Tk5DeploySuite. Load builds a fresh AppSuiteData and its
 * DeploySuiteData wrapper, which is exposed under the same name. The module offers one deploy
 * command whose availability CanDoCreate decides, and Dispose saves the settings back to file.
 */
using System;
using YJC.Toolkit.Sys;
using YJC.Toolkit.Data;
using YJC.Toolkit.Utility;

namespace Toolkit.Tk5AppSuite
{
    [DataModule("Tk5DeploySuite", Description = "AppDeploy的数据模块",
        CreateDate = "2014-12-07", Author = "Sample Author")]
    [ObjectContent("Tk5DeploySuite", typeof(DeploySuiteData))]
    [DataModuleCommand(CloseGesture = "Alt+D")]
    class DeploySuiteDataModule : BaseActionDataModule, IDisposable
    {
        internal const string REG_NAME = "Tk5DeploySuite";

        DeploySuiteData fData;
        AppSuiteData fAppData;

        [DataModuleData(DataName = DeploySuiteDataModule.REG_NAME)]
        public DeploySuiteData DeploySuite
        {
            get { return fData; }
        }

        protected override void Load(Router router)
        {
            fAppData = new AppSuiteData();
            fData = new DeploySuiteData(fAppData);
        }

        [ActionCommand("分发", Message = "分发成功", IconName = "Images/png/006保存.png")]
        void DoCreate()
        {
            fData.DeployFiles();
        }

        [Action()]
        bool CanDoCreate()
        {
            // The command is enabled only when the solution path and connection string pass
            // StringUtil.IsNotEmpty and at least one module is ticked; FindIndex returns -1 when
            // none is.
            return StringUtil.IsNotEmpty(fData.BaseSolutionPath, fData.ConnectionString)
                && fData.CurrentZipFiles.FindIndex(p => p.IsChecked) >= 0;

        }

        public void Dispose()
        {
            fAppData.SaveToFile();
        }
    }
}
