// Stand-in for the framework's table access: schemes, resolvers that read and write a table's rows,
// conditions and plain selects. Names are quoted in brackets; values go as parameters.
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Linq;

namespace YJC.Toolkit.Data
{
    public enum AdapterCommand
    {
        Insert,
        Update,
        Delete
    }

    public interface IFieldInfo
    {
        string FieldName { get; }
    }

    public interface ITableScheme
    {
        string TableName { get; }

        string KeyField { get; }

        /// <summary>
        /// The columns the resolver reads; empty means all.
        /// </summary>
        IList<string> Fields { get; }
    }

    /// <summary>
    /// A condition with its values as parameters.
    /// </summary>
    public interface IParamBuilder
    {
        string Sql { get; }

        IList<DbParameter> Parameters { get; }
    }

    internal class FieldInfo : IFieldInfo
    {
        public FieldInfo(string fieldName)
        {
            FieldName = fieldName;
        }

        public string FieldName { get; private set; }
    }

    internal class TableScheme : ITableScheme
    {
        public TableScheme(string tableName, string keyField, IList<string> fields)
        {
            TableName = tableName;
            KeyField = keyField;
            Fields = fields;
        }

        public string TableName { get; private set; }

        public string KeyField { get; private set; }

        public IList<string> Fields { get; private set; }
    }

    internal class ParamBuilder : IParamBuilder
    {
        public ParamBuilder(string sql, IList<DbParameter> parameters)
        {
            Sql = sql;
            Parameters = parameters;
        }

        public string Sql { get; private set; }

        public IList<DbParameter> Parameters { get; private set; }
    }

    public static class DataSetUtil
    {
        public static int ExecuteNonQuery(string sql, DbContext context)
        {
            using (DbCommand command = context.CreateCommand(sql, null))
            {
                return command.ExecuteNonQuery();
            }
        }

        public static object ExecuteScalar(string sql, DbContext context, params DbParameter[] parameters)
        {
            using (DbCommand command = context.CreateCommand(sql, parameters))
            {
                return command.ExecuteScalar();
            }
        }

        /// <summary>
        /// The table with its key and the comma-separated columns to read and write.
        /// </summary>
        public static ITableScheme CreateTableScheme(string tableName, string keyField, string fields, DbContext context)
        {
            List<string> fieldList = new List<string> { keyField };
            fieldList.AddRange(fields.Split(',').Select(field => field.Trim()).Where(field => field.Length > 0));
            return new TableScheme(tableName, keyField, fieldList.Distinct().ToList());
        }

        internal static string QuoteName(string name)
        {
            return "[" + name.Replace("]", "]]") + "]";
        }
    }

    public static class SqlParamBuilder
    {
        public static IParamBuilder CreateSingleSql(DbContext context, IFieldInfo fieldInfo, string oper, object value)
        {
            string sql = string.Format("{0} {1} @{2}", DataSetUtil.QuoteName(fieldInfo.FieldName), oper, fieldInfo.FieldName);
            return new ParamBuilder(sql, new List<DbParameter> { context.CreateParameter(fieldInfo.FieldName, value) });
        }
    }

    /// <summary>
    /// Reads a table's rows into the DataSet and writes the changed ones back by the key.
    /// </summary>
    public class TableResolver : IDisposable
    {
        private readonly ITableScheme fScheme;
        private readonly DbContext fContext;
        private readonly DataSet fDataSet;
        private bool fCanUpdate;

        public TableResolver(ITableScheme scheme, DbContext context, DataSet dataSet)
        {
            fScheme = scheme;
            fContext = context;
            fDataSet = dataSet;
        }

        public TableResolver(string tableName, string keyFields, DbContext context, DataSet dataSet)
            : this(new TableScheme(tableName, keyFields, new List<string>()), context, dataSet)
        {
        }

        public DataTable HostTable
        {
            get { return fDataSet.Tables[fScheme.TableName]; }
        }

        public void SetCommands(AdapterCommand command)
        {
            fCanUpdate |= command == AdapterCommand.Update;
        }

        public IFieldInfo GetFieldInfo(string fieldName)
        {
            return new FieldInfo(fieldName);
        }

        public void Select()
        {
            Select(null);
        }

        public void Select(IParamBuilder builder)
        {
            string columns = fScheme.Fields.Count == 0 ? "*" : string.Join(", ", fScheme.Fields.Select(DataSetUtil.QuoteName));
            string sql = string.Format("SELECT {0} FROM {1}", columns, DataSetUtil.QuoteName(fScheme.TableName));
            if (builder != null)
            {
                sql += " WHERE " + builder.Sql;
            }
            fContext.Fill(fDataSet, fScheme.TableName, sql, builder == null ? null : builder.Parameters);
        }

        /// <summary>
        /// Writes each changed row's columns back to the row with its original key.
        /// </summary>
        public void UpdateDatabase()
        {
            if (!fCanUpdate)
            {
                throw new InvalidOperationException("The resolver of " + fScheme.TableName + " has no update command");
            }
            DataTable table = HostTable;
            foreach (DataRow row in table.Rows.Cast<DataRow>().Where(row => row.RowState == DataRowState.Modified))
            {
                List<DbParameter> parameters = new List<DbParameter>();
                List<string> sets = new List<string>();
                foreach (DataColumn column in table.Columns)
                {
                    sets.Add(string.Format("{0} = @p{1}", DataSetUtil.QuoteName(column.ColumnName), parameters.Count));
                    parameters.Add(fContext.CreateParameter("p" + parameters.Count, row[column]));
                }
                parameters.Add(fContext.CreateParameter("key", row[fScheme.KeyField, DataRowVersion.Original]));
                string sql = string.Format("UPDATE {0} SET {1} WHERE {2} = @key", DataSetUtil.QuoteName(fScheme.TableName),
                    string.Join(", ", sets), DataSetUtil.QuoteName(fScheme.KeyField));
                using (DbCommand command = fContext.CreateCommand(sql, parameters))
                {
                    command.ExecuteNonQuery();
                }
            }
            table.AcceptChanges();
        }

        public void Dispose()
        {
        }
    }

    /// <summary>
    /// Runs given SQL into a table of the DataSet.
    /// </summary>
    public class SqlSelector : IDisposable
    {
        private readonly DbContext fContext;
        private readonly DataSet fDataSet;

        public SqlSelector(DbContext context, DataSet dataSet)
        {
            fContext = context;
            fDataSet = dataSet;
        }

        public void Select(string tableName, string sql)
        {
            fContext.Fill(fDataSet, tableName, sql, null);
        }

        public void Dispose()
        {
        }
    }
}
