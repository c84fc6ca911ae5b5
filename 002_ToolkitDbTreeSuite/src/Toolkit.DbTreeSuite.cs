/*
 * Holds the settings for recoding a parent-linked tree table and the command that runs the recode.
 * DbTreeSuiteData keeps the connection string in the wrapped SuiteSetting and keeps the table and
 * four column names in its own fields, raising a property change only when a value differs.
 * Setting TableName probes the table's columns and fills Id, ParentId, Leaf and Layer from their
 * naming suffixes. DbTreeSuiteModule builds that data from SuiteSetting.Current on Load. Its
 * command passes the data to Recode and reports the outcome in a message box.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text.RegularExpressions;
using YJC.Toolkit.Data;
using YJC.Toolkit.Sys;
using Toolkit.Suite;
using System.ComponentModel;
using YJC.Toolkit.Utility;
using System.Windows;

namespace Toolkit.DbTreeSuite
{
    /// <summary>
    /// 数据库树的数据结构
    /// </summary>
    public class DbTreeSuiteData : NotifyPropertyObjectWrapper<SuiteSetting>
    {
        public DbTreeSuiteData(SuiteSetting source)
            : base(source) { }
        /// <summary>
        /// 数据库连接字符串
        /// </summary>
        [FieldLayout]
        [Description("连接字符串")]
        [WpfCtrl(WpfCtrlType.TextBox,10)]
        [FieldDisplay(Hint="请填写连接字符串")]
        public string ConnectionString
        {
            // Unlike the other properties, it reads and writes the shared setting directly and
            // raises no change notification here.
            get { return Source.ConnectionString; }
            set { Source.ConnectionString = value; }
        }
        /// <summary>
        /// 数据库表名
        /// </summary>
        [WpfCtrl(WpfCtrlType.TextBox,20)]
        [Description("数据库表名")]
        [FieldDisplay(Hint="请填写数据库表名")]
        [FieldLayout(FieldLayout.New)]
        public string TableName
        {
            get { return fTableName; }
            set
            {
                // The equality check keeps OnTableNameChanged from probing the database again when
                // the same name is assigned.
                if (fTableName != value)
                {
                    fTableName = value;
                    OnPropertyChanged("TableName");
                    OnTableNameChanged(value);
                }
            }
        }
        /// <summary>
        /// ID字段名
        /// </summary>
        [FieldLayout(FieldLayout.New)]
        [Description("表的ID字段")]
        [FieldDisplay(Hint="请填写表的ID字段")]
        [WpfCtrl(WpfCtrlType.TextBox,30)]
        public string Id
        {
            get { return fId; }
            set
            {
                if (fId != value)
                {
                    fId = value;
                    OnPropertyChanged("Id");
                }
            }
        }
        /// <summary>
        /// 父ID字段名
        /// </summary>
        [WpfCtrl(WpfCtrlType.TextBox,40)]
        [FieldDisplay(Hint="请填写表的ParentId字段")]
        [FieldLayout(FieldLayout.New)]
        [Description("表的ParentId字段")]
        public string ParentId
        {
            get { return fParentId; }
            set
            {
                if (fParentId != value)
                {
                    fParentId = value;
                    OnPropertyChanged("ParentId");
                }
            }
        }

        /// <summary>
        /// 是否叶子字段名
        /// </summary>
        [WpfCtrl(WpfCtrlType.TextBox,50)]
        [FieldDisplay(Hint="请填写表的IsLeaf字段")]
        [FieldLayout(FieldLayout.New)]
        [Description("表的IsLeaf字段")]
        public string Leaf
        {
            get { return fLeaf; }
            set
            {
                if (fLeaf != value)
                {
                    fLeaf = value;
                    OnPropertyChanged("Leaf");
                }
            }
        }
        /// <summary>
        /// 层字段名
        /// </summary>
        [FieldDisplay(Hint="请填写表的Layer字段")]
        [FieldLayout(FieldLayout.New)]
        [Description("表的Layer字段")]
        [WpfCtrl(WpfCtrlType.TextBox,60)]
        public string Layer
        {
            get { return fLayer; }
            set
            {
                if (fLayer != value)
                {
                    fLayer = value;
                    OnPropertyChanged("Layer");
                }
            }
        }

        private string fId;
        private string fLeaf;
        private string fLayer;
        private string fParentId;
        private string fTableName;

        private void OnTableNameChanged(string tableName)
        {
            if (string.IsNullOrEmpty(tableName)) return;
            // The name is spliced into the SQL text below, and only word characters, dots and
            // square brackets get through; e.g. "dbo.[Org]" passes, while "Org;x" or a name with a
            // space is rejected.
            if (!Regex.IsMatch(tableName, @"^[\w\.\[\]]+$"))
            {
                MessageBox.Show("表名输入有误,请核对!", "提示");
                return;
            }
            // The always-false condition returns no rows, so the query only fetches the column
            // layout.
            string strSql = string.Format("SELECT * FROM {0} WHERE '0' = '1'", tableName);
            using (DbContext dbContext = DbContextConfig.Create("SQL Server", "SQL Server",ConnectionString).CreateDbContext())
            {
                using (DataSet dataSet = new DataSet())
                {
                    SqlSelector sqlMgr = new SqlSelector(dbContext, dataSet);
                    try
                    {
                        // Any failure of the select is swallowed; an empty table list afterwards
                        // is what signals a bad name.
                        sqlMgr.Select(tableName, strSql);
                    }
                    catch { }
                    if (dataSet.Tables.Count < 1)
                    {
                        MessageBox.Show("表名输入有误,请核对!", "提示");
                        return;
                    }
                    DataTable workTable = dataSet.Tables[0];
                    // Columns are matched by case-sensitive suffix, and the first match in column
                    // order wins; a table with ORG_ID, ORG_PARENT_ID, ORG_IS_LEAF and ORG_LAYER
                    // yields Id ORG_ID, ParentId ORG_PARENT_ID, Leaf ORG_IS_LEAF and Layer
                    // ORG_LAYER.
                    IEnumerable<string> ParentIdField = workTable.Columns.Cast<DataColumn>().Where(column => column.ColumnName.EndsWith("_PARENT_ID")).Select(column => column.ColumnName);
                    IEnumerable<string> LeafField = workTable.Columns.Cast<DataColumn>().Where(column => column.ColumnName.EndsWith("_IS_LEAF")).Select(column => column.ColumnName);
                    IEnumerable<string> LayerField = workTable.Columns.Cast<DataColumn>().Where(column => column.ColumnName.EndsWith("_LAYER")).Select(column => column.ColumnName);
                    // The _PARENT_ID exclusion is needed because that suffix also ends in _ID and
                    // could otherwise be picked as the key.
                    IEnumerable<string> IdField = workTable.Columns.Cast<DataColumn>().Where(column => column.ColumnName.EndsWith("_ID") && !column.ColumnName.EndsWith("_PARENT_ID")).Select(column => column.ColumnName);
                    // FirstOrDefault gives null when no column matches, which clears any name
                    // entered earlier; each assignment raises its own change notification.
                    ParentId = ParentIdField.FirstOrDefault();
                    Leaf = LeafField.FirstOrDefault();
                    Layer = LayerField.FirstOrDefault();
                    Id = IdField.FirstOrDefault();
                }
            }
        }
    }

    [ObjectContent("DBTreeSuite", typeof(DbTreeSuiteData))]
    [DataModule("DBTreeSuite", Author = "QUAREVAN", CreateDate = "2012-02-24", Description = "数据库表字段维护")]
    [DataModuleCommand(CloseGesture = "Alt+F")]
    public class DbTreeSuiteModule : BaseActionDataModule
    {
        internal const string REG_NAME = "DBTreeSuite";
        private DbTreeSuiteData fData;
        [DataModuleData(DataName="DbTreeSuiteData")]
        public DbTreeSuiteData TreeData
        {
            get { return fData; }
        }

        protected override void Load(Router router)
        {
            // The data wraps the current shared setting, so the connection string edited here is
            // the one held in SuiteSetting.Current.
            fData = new DbTreeSuiteData(SuiteSetting.Current);
        }

        [ActionCommand("执行",IconName="Images/png/006保存.png")]
        void DoCreate()
        {
            try
            {
                // The using block disposes the Recode, and with it its database context, even when
                // Recoded throws.
                using (Recode recode = new Recode(fData))
                    recode.Recoded();
                MessageBox.Show("执行成功!", "提示", MessageBoxButton.OK, MessageBoxImage.Asterisk);
            }
            catch
            {
                // Any exception from building the Recode or from the run lands here and gets this
                // same message.
                MessageBox.Show("执行失败,请检查数据库表名及字段名是否输入有误!", "提示", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }
        [Action]
        bool CanDoCreate()
        {
            // Returns whether StringUtil.IsNotEmpty accepts all six settings that Recode depends
            // on, including the connection string held in the shared setting.
            return StringUtil.IsNotEmpty(fData.Id, fData.Layer, fData.Leaf, fData.ParentId, fData.TableName,fData.ConnectionString);
        }
    }
}
