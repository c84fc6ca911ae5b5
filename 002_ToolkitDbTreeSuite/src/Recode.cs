/*
 * Rewrites the layer code and leaf flag of rows in a parent-linked table, starting from the root
 * rows whose parent value is "-1". The constructor captures the column names, opens a database
 * context and builds a table scheme. Recoded then walks the roots and descends depth-first through
 * Recoding, calling IsLeaf for each row to decide whether to go deeper. Every level builds its own
 * DataSet and resolver. The one shared context is released by Dispose.
 */
using System;
using System.Linq;
using YJC.Toolkit.Data;
using YJC.Toolkit.Utility;
using System.Data;

namespace Toolkit.DbTreeSuite
{
    /// <summary>
    /// 树型数据的改写
    /// </summary>
    public sealed class Recode : IDisposable
    {

        /// <summary>
        /// Copies the five names out of data once, so later edits to data do not change this run;
        /// the context opened here is owned by this object until Dispose.
        /// </summary>
        public Recode(DbTreeSuiteData data)
        {
            fTableName = data.TableName;
            fId = data.Id;
            fParentId = data.ParentId;
            fIsLeaf = data.Leaf;
            fLayer = data.Layer;
            fContext = DbContextConfig.Create("SQL Server", "SQL Server", data.ConnectionString).CreateDbContext();
            // The four tree columns are joined with commas and passed as the field list the table
            // scheme reads and writes.
            string ignoreField = string.Format("{0},{1},{2},{3}", fId, fParentId, fIsLeaf, fLayer);
            fScheme = DataSetUtil.CreateTableScheme(fTableName, fId, ignoreField, fContext);            
        }

        public void Recoded()
        {
            // When no scheme was built, nothing is read or written.
            if (fScheme == null) return;
            using (DataSet resultSet = new DataSet())
            {
                TableResolver solver = new TableResolver(fScheme, fContext, resultSet);
                solver.SetCommands(AdapterCommand.Update);
                IFieldInfo fieldInfo = solver.GetFieldInfo(fParentId);
                IParamBuilder builder = SqlParamBuilder.CreateSingleSql(fContext, fieldInfo, "=", "-1");
                solver.Select(builder);
                int rowCount = resultSet.Tables[0].Rows.Count;
                for (int i = 0; i < rowCount; i++)
                {
                    // The layer segment is the row's position in the query result, zero-padded to
                    // three digits: i = 7 gives "007", and from i = 1000 on it grows to four
                    // digits.
                    fHead = i.ToString().PadLeft(3, '0');
                    DataRow workRow = resultSet.Tables[0].Rows[i];
                    string id = workRow[fId].ToString();
                    workRow[fLayer] = fHead;
                    if (IsLeaf(id))
                    {
                        workRow[fIsLeaf] = "1";
                    }
                    else
                    {
                        workRow[fIsLeaf] = "0";
                        // Children receive this root's code as their prefix; fHead is overwritten
                        // by the recursion, so it must not be read after this call.
                        Recoding(id, fHead);
                    }
                    // Writes the table back after each row, by which time that row's whole subtree
                    // has already been recoded.
                    solver.UpdateDatabase();
                }
            }
        }

        private void Recoding(string idValue, string parentLayerValue)
        {
            using (DataSet resultSet = new DataSet())
            {
                TableResolver solver = new TableResolver(fScheme, fContext, resultSet);
                solver.SetCommands(AdapterCommand.Update);
                IFieldInfo fieldInfo = solver.GetFieldInfo(fParentId);
                IParamBuilder builder = SqlParamBuilder.CreateSingleSql(fContext, fieldInfo, "=", idValue);
                solver.Select(builder);
                int rowCount = resultSet.Tables[0].Rows.Count;
                for (int i = 0; i < rowCount; i++)
                {
                    fHead = i.ToString().PadLeft(3, '0');
                    // A child's code is the parent code plus its own three-digit position, e.g.
                    // parent "005" and i = 2 give "005002", so the code grows by three characters
                    // per level.
                    resultSet.Tables[0].Rows[i][fLayer] = parentLayerValue + fHead;
                    string id = resultSet.Tables[0].Rows[i][fId].ToString();
                    if (IsLeaf(id))
                    {
                        resultSet.Tables[0].Rows[i][fIsLeaf] = "1";
                    }
                    else
                    {
                        resultSet.Tables[0].Rows[i][fIsLeaf] = "0";
                        Recoding(id, parentLayerValue + fHead);
                    }
                    solver.UpdateDatabase();
                }
            }
        }

        /// <summary>
        /// A row is a leaf when no row names it as its parent; only the row count of the select is
        /// used.
        /// </summary>
        private bool IsLeaf(string id)
        {
            using (DataSet resultSet = new DataSet())
            {
                TableResolver solver = new TableResolver(fScheme, fContext, resultSet);
                IFieldInfo fieldInfo = solver.GetFieldInfo(fParentId);
                IParamBuilder builder = SqlParamBuilder.CreateSingleSql(fContext, fieldInfo, "=", id);
                solver.Select(builder);
                if (resultSet.Tables[0].Rows.Count > 0)
                {
                    return false;
                }
                return true;
            }
        }

        public void Dispose()
        {
            fContext.Dispose();
        }

        private string fHead;
        private readonly string fTableName;
        private readonly string fId;
        private readonly string fParentId;
        private readonly string fIsLeaf;
        private readonly string fLayer;
        private readonly DbContext fContext;
        private readonly ITableScheme fScheme;
    }
}
