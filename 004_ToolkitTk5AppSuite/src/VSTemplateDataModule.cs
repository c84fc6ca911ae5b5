/*
 * Data module registered as Tk5VSTemplate that copies Toolkit 5 item and project templates into
 * Visual Studio template folders under the user's Documents folder. Load creates a fresh
 * VSTemplateSuiteData, which the form reaches through DeploySuite. The 分发 action reads the four
 * version flags and copies both template kinds for each checked version. CanDoCreate lets the
 * action run only while at least one flag is set.
 */
using System;
using System.IO;
using YJC.Toolkit;
using YJC.Toolkit.Data;
using YJC.Toolkit.Sys;
using YJC.Toolkit.Utility;


namespace Toolkit.Tk5AppSuite
{
    [DataModule("Tk5VSTemplate", Author = "Sample Author", CreateDate = "2015-01-01", Description = "VSTemplate的数据模块")]
    [DataModuleCommand(CloseGesture = "Alt+D")]
    [ObjectContent("Tk5VSTemplate", typeof(VSTemplateSuiteData))]
    class VSTemplateDataModule : BaseActionDataModule
    {

        internal const string REG_NAME = "Tk5VSTemplate";

        private VSTemplateSuiteData fData;


        [DataModuleData(DataName = "Tk5VSTemplate")]
        public VSTemplateSuiteData DeploySuite { get { return fData; } }

        protected override void Load(Router router)
        {
            fData = new VSTemplateSuiteData();
        }

        /// <summary>
        /// Copies AppFile\VSTemplate\&lt;template&gt; from the application folder to, for example,
        /// Documents\Visual Studio 2012\Templates\ItemTemplates\Visual C#\Toolkit 5.
        /// </summary>
        private static void DeployZipFile(string myDoc, string visualStudio, string template)
        {
            string strAppData = ModuleUtil.GetFilePath("AppFile\\VSTemplate",WpfFilePathPosition.Application);
            string source = Path.Combine(strAppData, template);
            string dest = Path.Combine(myDoc, string.Format(ObjectUtil.SysCulture,@"{0}\Templates\{1}\Visual C#\Toolkit 5",visualStudio, template ));
            DeployUtil.DeepCopy(source, dest);
        }
        /// <summary>
        /// Same target layout as DeployZipFile, but the source is the AppFile\VSTemplate2017 set,
        /// which serves both 2017 and 2019.
        /// </summary>
        private static void Deploy2017ZipFile(string myDoc, string visualStudio, string template)
        {
            string strAppData = ModuleUtil.GetFilePath("AppFile\\VSTemplate2017", WpfFilePathPosition.Application);
            string source = Path.Combine(strAppData, template);
            string dest = Path.Combine(myDoc, string.Format(ObjectUtil.SysCulture, @"{0}\Templates\{1}\Visual C#\Toolkit 5", visualStudio, template));
            DeployUtil.DeepCopy(source, dest);
        }

        [ActionCommand("分发", Message = "分发成功",IconName = "Images/png/006保存.png")]
        private void DoCreate()
        {

            // Personal is the user's Documents folder, the root of each Visual Studio Templates
            // path.
            string strMyDoc = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
            if (fData.VS2012)
            {
                DeployZipFile(strMyDoc, "Visual Studio 2012","ItemTemplates");
                DeployZipFile(strMyDoc, "Visual Studio 2012","ProjectTemplates");
            }

            if (fData.VS2013)
            {
                DeployZipFile(strMyDoc, "Visual Studio 2013","ItemTemplates");
                DeployZipFile(strMyDoc, "Visual Studio 2013","ProjectTemplates");
            }

            if (fData.VS2017)
            {
                Deploy2017ZipFile(strMyDoc, "Visual Studio 2017", "ItemTemplates");
                Deploy2017ZipFile(strMyDoc, "Visual Studio 2017", "ProjectTemplates");
            }
            if (fData.VS2019)
            {
                Deploy2017ZipFile(strMyDoc, "Visual Studio 2019", "ItemTemplates");
                Deploy2017ZipFile(strMyDoc, "Visual Studio 2019", "ProjectTemplates");
            }

        }



        [Action()]
        private bool CanDoCreate()
        {
            // All four flags false disables the action, so it never runs with nothing to copy.
            return fData.VS2012 || fData.VS2013 || fData.VS2017 || fData.VS2019;

        }



    }
}
