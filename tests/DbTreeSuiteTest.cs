/*
 * Checks that Recode rewrites the layer code and leaf flag of every row in a parent-child SQL
 * Server table, by building the table, running Recode once and reading each row back in T_ID
 * order.
 */
using System.Data;
using System.Reflection;
using Toolkit.DbTreeSuite;
using Toolkit.Suite;
using Xunit;
using YJC.Toolkit.Data;

namespace Toolkit.Tests
{
    public class DbTreeSuiteTest
    {
        private static readonly string CONNECTION = HostRunner.Connection("DbTreeTest");

        /// <summary>
        /// Two roots with children two levels deep, and a row under a parent that is not in the
        /// table.
        /// </summary>
        private static void MakeTable()
        {
            // NewDatabase drops and recreates the catalog, so each run starts from the same seven
            // rows, with 'x' in the flag and layer of every row that has a parent.
            HostRunner.NewDatabase("DbTreeTest");
            HostRunner.Sql("DbTreeTest", "CREATE TABLE [SYS_TREE] ([T_ID] int PRIMARY KEY, [T_PARENT_ID] int, "
                + "[T_IS_LEAF] char(1), [T_LAYER] varchar(30), [T_NAME] nvarchar(20)); "
                + "INSERT INTO [SYS_TREE] VALUES (1, -1, 'x', 'x', N'根一'), (2, -1, 'x', 'x', N'根二'), "
                + "(3, 1, 'x', 'x', N'枝'), (4, 1, 'x', 'x', N'叶'), (5, 3, 'x', 'x', N'叶'), (6, 2, 'x', 'x', N'叶'), "
                + "(7, 99, '9', 'kept', N'孤')");
        }

        private static DbTreeSuiteData MakeData()
        {
            DbTreeSuiteData data = new DbTreeSuiteData(SuiteSetting.Current);
            data.ConnectionString = CONNECTION;
            // If fTableName is renamed, GetField returns null and SetValue throws
            // NullReferenceException.
            typeof(DbTreeSuiteData).GetField("fTableName", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(data, "SYS_TREE");
            data.Id = "T_ID";
            data.ParentId = "T_PARENT_ID";
            data.Leaf = "T_IS_LEAF";
            data.Layer = "T_LAYER";
            return data;
        }

        [Fact]
        public void RecodeGivesEachRowItsLayerAndLeafFlag()
        {
            MakeTable();
            new Recode(MakeData()).Recoded();

            using (DbContext context = DbContextConfig.Create("SQL Server", "SQL Server", CONNECTION).CreateDbContext())
            using (DataSet set = new DataSet())
            using (SqlSelector selector = new SqlSelector(context, set))
            {
                selector.Select("SYS_TREE", "SELECT [T_ID], [T_IS_LEAF], [T_LAYER] FROM [SYS_TREE] ORDER BY [T_ID]");
                // A layer adds three digits per level, giving the row's place among its siblings
                // in T_ID order. Row 4 is the second child of 000, so it gets 000001; row 6 is the
                // first child of 001, so it gets 001000. Rows with children get leaf 0 and the
                // others get 1, while row 7, whose parent 99 is absent, keeps its values.
                string[] expected = { "1:0:000", "2:0:001", "3:0:000000", "4:1:000001", "5:1:000000000", "6:1:001000", "7:9:kept" };
                for (int i = 0; i < expected.Length; i++)
                {
                    DataRow row = set.Tables["SYS_TREE"].Rows[i];
                    Assert.Equal(expected[i], string.Format("{0}:{1}:{2}", row["T_ID"], row["T_IS_LEAF"], row["T_LAYER"]));
                }
            }
        }
    }
}
