/*
 * Wraps an AppSuiteData as the editable form behind the deployment screen. Each property passes
 * straight through to the wrapped source, and its attributes choose the WPF control, its order and
 * its layout. At construction it scans the AppFile\Deploy\tk50 folder next to the executable for
 * zip packages and keeps one DeployZipFile per archive for the user to tick. DeployFiles then
 * hands each ticked archive to DeployUtil.Deploy together with this object, from which the paths,
 * flags and connection string are read.
 */
using System.Collections.Generic;
using System.IO;
using System.ComponentModel;
using YJC.Toolkit.Sys;

namespace Toolkit.Tk5AppSuite
{
    /// <summary>
    /// 实现对数据库和文件的分发
    /// </summary>
    class DeploySuiteData : YJC.Toolkit.Utility.NotifyPropertyObjectWrapper<AppSuiteData>
    {
        /// <summary>
        /// Filled once by the constructor and never replaced, so the list bound to the UI and the
        /// list walked by DeployFiles are the same instance.
        /// </summary>
        readonly List<DeployZipFile> fZipFiles;

        public DeploySuiteData(AppSuiteData source)
            : base(source)
        {
            fZipFiles = CreateZipFiles();
        }

        /// <summary>
        /// 连接字符串
        /// </summary>
        [Description("数据库连接串")]
        [WpfCtrl(WpfCtrlType.TextEdit, 30)]
        [FieldDisplay(Hint = "请填写数据库连接串")]
        [FieldLayout(FieldLayout.ParagraphTop)]
        public string ConnectionString
        {
            get { return Source.ConnectionString; }
            set
            {
                Source.ConnectionString = value;
            }
        }

        /// <summary>
        /// 解决方案保存路径
        /// </summary>
        [Description("保存路径")]
        [FieldDisplay(Hint = "请选择保存路径", ReadOnly = true)]
        [FieldLayout()]
        [WpfCtrl(WpfCtrlType.FolderEdit, 40)]
        public string BaseSolutionPath
        {
            get {
                try
                {
                    // Path.Combine throws when either part is null or holds invalid path
                    // characters; the catch turns that into an empty string, which CanDoCreate
                    // treats as not ready to deploy.
                    return Path.Combine(Source.BasePath, Source.SolutionName);
                }
                catch
                {
                    return string.Empty;
                }
            }
            set
            {
            }
        }

        /// <summary>
        /// 项目名
        /// </summary>
        [WpfCtrl(WpfCtrlType.TextEdit, 50)]
        [FieldDisplay(Hint = "请填写")]
        [FieldLayout()]
        [Description("子项名称")]
        public string SubProjectName
        {
            get { return Source.SubProjectName; }
            set
            {

                Source.SubProjectName = value;
            }
        }

        [WpfCtrl(WpfCtrlType.CheckBox, 60)]
        [Description("分发数据库")]
        [FieldLayout()]
        [FieldDisplay()]
        public bool GenerateDb
        {
            get { return Source.GenerateDb; }
            set { Source.GenerateDb = value; }
        }

        [WpfCtrl(WpfCtrlType.CheckBox, 70)]
        [FieldLayout()]
        [Description("分发源代码")]
        [FieldDisplay()]
        public bool IncludeSource
        {
            get { return Source.IncludeSource; }
            set { Source.IncludeSource = value; }
        }

        /// <summary>
        /// 当前分发文件
        /// </summary>
        [WpfCtrl(WpfCtrlType.Checks, 100)]
        [FieldLayout(FieldLayout.ParagraphTop)]
        [Description("选择要分发的模块")]
        [FieldDisplay(Hint = "请选择所需模块")]
        public List<DeployZipFile> CurrentZipFiles
        {
            get { return fZipFiles; }
        }

        /// <summary>
        /// Runs in the order the directory listing returned the archives.
        /// </summary>
        public void DeployFiles()
        {
            foreach (var item in CurrentZipFiles)
            {
                if (item.IsChecked)
                {
                    // Unticked entries are skipped, and each ticked archive is fully deployed
                    // (files, optional scripts, temp cleanup) before the next one starts.
                    DeployUtil.Deploy(this, item.FileName);
                }
            }
        }

        internal static List<DeployZipFile> CreateZipFiles()
        {
            // The folder is resolved relative to the executable's parent location rather than the
            // current directory.
            var path = YJC.Toolkit.Utility.ModuleUtil.GetFilePath(@"AppFile\Deploy\tk50", WpfFilePathPosition.ExeParent);
            // A missing folder yields an empty list instead of an exception, leaving nothing to
            // tick, so CanDoCreate stays false.
            if(!Directory.Exists(path))return new List<DeployZipFile>();
            // Only .zip files directly in the folder are picked up; subfolders are not searched.
            var items=Directory.GetFiles(path,"*.zip");
            var list = new List<DeployZipFile>(items.Length);
            foreach (var item in items)
            {
                list.Add(new DeployZipFile(item));
            }
            return list;
        }

    }
}
