/*
 * Registers the deployment module under one name, creates its NantSuiteData when Load runs and
 * exposes it through NantData, and binds an action command whose handler runs the static Deploy.
 */
using YJC.Toolkit.Sys;
using YJC.Toolkit.Data;
using System.Windows.Controls;

namespace ToolKit.NantSuite
{
    [ObjectContent(REG_NAME, typeof(NantSuiteData))]
    [DataModule(REG_NAME, Author = "QUAREVAN", CreateDate = "2012-2-28", Description = "Nant自动部署工具")]
    [DataModuleCommand(CloseGesture = "Alt+X")]
    public class NantSuiteModule : BaseActionDataModule
    {
        internal const string REG_NAME = "NantSuite";
        NantSuiteData fData;
        protected override void Load(Router router)
        {
            // fData stays null until the host calls Load, so NantData returns null before then.
            fData = new NantSuiteData();
        }
        [DataModuleData]
        public NantSuiteData NantData
        {
            get { return fData; }
        }
        [ActionCommand("部署", Message = "部署成功", IconName = "Images/png/006保存.png")]
        void DoCreate()
        {
            // Deploy is static and never reads fData, so the edited Message plays no part in
            // deployment.
            NantSuiteData.Deploy();
        }
    }
}
