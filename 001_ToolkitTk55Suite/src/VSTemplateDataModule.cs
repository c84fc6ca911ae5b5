/*
 * Distributes the Toolkit 5.5 Visual Studio templates. Load creates the screen's
 * VSTemplateSuiteData, exposed through DeploySuite. The distribute command DoCreate copies the
 * ItemTemplates and ProjectTemplates folders from the application's AppFile\VSTemplate55 into the
 * user's Documents\Visual Studio 2019\Templates tree. CanDoCreate enables the command only while
 * the data's VS2019 flag is set; it reads fData, which stays null until Load has run.
 */
using System;
using System.IO;
using Toolkit.Tk5AppSuite;
using YJC.Toolkit.Data;
using YJC.Toolkit.Sys;
using YJC.Toolkit.Utility;

namespace Toolkit.Tk55Suite
{
    [DataModule(REG_NAME, Author = "Dev Team", CreateDate = "2019-06-01", Description = "VSTemplate的数据模块")]
    [DataModuleCommand(CloseGesture = "Alt+D")]
    [ObjectContent(REG_NAME, typeof(VSTemplateSuiteData))]
    class VSTemplateDataModule : BaseActionDataModule
    {
        internal const string REG_NAME = "Tk55VSTemplate";

        private VSTemplateSuiteData fData;

        [DataModuleData(DataName = REG_NAME)]
        public VSTemplateSuiteData DeploySuite { get { return fData; } }

        protected override void Load(Router router)
        {
            fData = new VSTemplateSuiteData();
        }

        /// <summary>
        /// Copies the AppFile\VSTemplate55 folder for the given kind into
        /// Documents\Visual Studio 2019\Templates\&lt;kind&gt;\Visual C#\Toolkit 5.5.
        /// </summary>
        private static void DeployZipFile(string myDoc, string template)
        {
            string strAppData = ModuleUtil.GetFilePath("AppFile\\VSTemplate55", WpfFilePathPosition.Application);
            string source = Path.Combine(strAppData, template);
            // For "ProjectTemplates" this gives Visual Studio
            // 2019\Templates\ProjectTemplates\Visual C#\Toolkit 5.5 under Documents.
            string dest = Path.Combine(myDoc, string.Format(ObjectUtil.SysCulture, @"Visual Studio 2019\Templates\{0}\Visual C#\Toolkit 5.5", template));
            DeployUtil.DeepCopy(source, dest);
        }

        [ActionCommand("分发", Message = "分发成功", IconName = "Images/png/006保存.png")]
        private void DoCreate()
        {
            // Personal is the current user's Documents folder.
            string strMyDoc = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
            DeployZipFile(strMyDoc, "ItemTemplates");
            DeployZipFile(strMyDoc, "ProjectTemplates");
        }

        [Action()]
        private bool CanDoCreate()
        {
            return fData.VS2019;
        }
    }
}
