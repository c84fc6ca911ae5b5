/*
 * Wraps a single WebtestData instance as a data module with one test command. The data is loaded
 * from its XML file when the module is constructed and written back when the module is disposed.
 * The test command is enabled only when both an address and a method are filled in.
 */
using System;
using System.ComponentModel;
using YJC.Toolkit.Data;
using YJC.Toolkit.Sys;
using YJC.Toolkit.Utility;

namespace Toolkit.WebtestSuite
{
    /// <summary>
    /// Web测试的模块
    /// </summary>
    [DataModule( REG_NAME, Description = "生成备份C#工程的nant文件的工具", Author = "Developer", CreateDate = "2013-06-08" )]
    [ObjectContent( REG_NAME, typeof( WebtestData ) )]
    [DataModuleCommand( CloseGesture = "Alt+D" )]
    class WebtestDataModule : BaseActionDataModule, IDisposable
    {
        /// <summary>
        /// 注册名
        /// </summary>
        internal const string REG_NAME = "WebtestSuite";

        private readonly Toolkit.WebtestSuite.WebtestData fWebtestData;
        public WebtestDataModule()
        {
            fWebtestData = new WebtestData();
            // Loading right after construction lets saved values override the POST default.
            fWebtestData.LoadFromFile();
        }

        /// <summary>
        /// 释放函数
        /// </summary>
        public void Dispose()
        {
            // Saving on dispose keeps the last entered address, method and body for the next
            // session.
            fWebtestData.SaveToFile();
        }

        #region 公共属性

        /// <summary>
        /// 测试数据
        /// </summary>
        [DataModuleData]
        public Toolkit.WebtestSuite.WebtestData WebtestData
        {
            get { return fWebtestData; }
        }
        /// <summary>
        /// 测试命令入口
        /// </summary>
        [ActionCommand( "测试", Message="测试成功", IconName="Images/png/006保存.png" )]
        private void DoWebTest()
        {
            // Any exception from the request is passed on to the caller unchanged.
            fWebtestData.TestWebSite();
        }

        /// <summary>
        /// 判断是否满足测试的条件
        /// </summary>
        /// <returns>是否满足测试条件</returns>
        [Action]
        private bool CanDoWebTest()
        {
            // Both Url and Method must be non-empty; PostData may be empty.
            return StringUtil.IsNotEmpty( fWebtestData.Url, fWebtestData.Method );
        }
        
        #endregion
    }
}
