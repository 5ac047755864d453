/*
 * Runs SQL against the Access database through the ADO.NET provider that the config names, opening
 * a new connection for each call and closing it when the call returns. Factory resolves the
 * provider type by name on every access. OpenConnection, CreateCommand and Fill build on Factory,
 * and the public Execute methods and ExecutePager are the entry points. Callers pass
 * OleDbParameter objects, and only their name and value are copied into the provider's own
 * parameter type.
 */
using System;
using System.Configuration;
using System.Data;
using System.Data.Common;
using System.Data.OleDb;

namespace DAL
{
    /// <summary>
    /// Access 数据库操作类. The connection string is appSettings "AccessProvider" (written by install/step1);
    /// the ADO.NET provider is the DbProviderFactory type that appSettings "AccessProviderFactory" names
    /// (System.Data.OleDb.OleDbFactory on a Windows host with Jet).
    /// </summary>
    public class AccessHelper
    {
        private static DbProviderFactory Factory
        {
            get
            {
                // The throwOnError argument of true makes a type name that cannot be resolved
                // throw here instead of returning null. The setting is read again on every access,
                // with no caching.
                Type type = Type.GetType(ConfigurationManager.AppSettings["AccessProviderFactory"], true);
                // The provider type must have a public static field named Instance. Without it,
                // GetField returns null and this line throws a NullReferenceException.
                return (DbProviderFactory)type.GetField("Instance").GetValue(null);
            }
        }

        private static DbConnection OpenConnection()
        {
            DbConnection conn = Factory.CreateConnection();
            conn.ConnectionString = ConfigurationManager.AppSettings["AccessProvider"];
            conn.Open();
            return conn;
        }

        private static DbCommand CreateCommand(DbConnection conn, string sql, OleDbParameter[] parameters)
        {
            DbCommand cmd = conn.CreateCommand();
            cmd.CommandText = sql;
            if (parameters != null)
            {
                foreach (OleDbParameter p in parameters)
                {
                    DbParameter param = cmd.CreateParameter();
                    param.ParameterName = p.ParameterName;
                    // A null value is sent as DBNull.Value, which the provider binds as SQL NULL.
                    // The OleDbParameter's type, size and direction are not copied, only its name
                    // and value.
                    param.Value = p.Value ?? DBNull.Value;
                    cmd.Parameters.Add(param);
                }
            }
            return cmd;
        }

        private static DataTable Fill(string sql, OleDbParameter[] parameters, int startRecord, int maxRecords)
        {
            using (DbConnection conn = OpenConnection())
            {
                DbDataAdapter adapter = Factory.CreateDataAdapter();
                adapter.SelectCommand = CreateCommand(conn, sql, parameters);
                DataTable dt = new DataTable();
                // When maxRecords is 0, the adapter returns every row from startRecord on. When
                // startRecord is above 0, the adapter reads the rows before it and drops them. The
                // connection is already open, so the adapter leaves it open, and the using block
                // closes it.
                adapter.Fill(startRecord, maxRecords, dt);
                return dt;
            }
        }

        public static DataTable ExecuteDataTable(string sql)
        {
            return Fill(sql, null, 0, 0);
        }

        public static DataSet ExecuteDataSet(string sql, OleDbParameter[] parameters)
        {
            DataSet ds = new DataSet();
            ds.Tables.Add(Fill(sql, parameters, 0, 0));
            return ds;
        }

        /// <summary>
        /// Because of params, callers can pass no parameters at all or a bare list of them.
        /// </summary>
        public static int ExecuteNonQuery(string sql, params OleDbParameter[] parameters)
        {
            using (DbConnection conn = OpenConnection())
            {
                return CreateCommand(conn, sql, parameters).ExecuteNonQuery();
            }
        }

        /// <summary>
        /// 执行插入语句, 返回新记录的自动编号
        /// </summary>
        public static int ExecuteNonQueryReturnIdentity(string sql, OleDbParameter[] parameters)
        {
            using (DbConnection conn = OpenConnection())
            {
                CreateCommand(conn, sql, parameters).ExecuteNonQuery();
                // @@IDENTITY reports the last identity value on the connection that asks for it.
                // That is why it runs on the same conn as the insert: on a fresh connection it
                // would not see the new record.
                return Convert.ToInt32(CreateCommand(conn, "SELECT @@IDENTITY", null).ExecuteScalar());
            }
        }

        /// <summary>
        /// 分页: one page of rows of "select fields from from where 1=1 where order by orderby";
        /// where holds the callers' " and ..." conditions.
        /// </summary>
        public static DataTable ExecutePager(int pageIndex, int pageSize, string tableId, string fields, string from, string where, string orderby, out int pageCount, out int recordCount)
        {
            string condition = " where 1=1 " + where;
            recordCount = Convert.ToInt32(ExecuteDataTable("select count(*) from " + from + condition).Rows[0][0]);
            // This is division rounded up. For example, 25 records with pageSize 10 give (25 + 9)
            // / 10 = 3 pages, and 0 records give 0 pages. A pageSize of 0 throws
            // DivideByZeroException.
            pageCount = (recordCount + pageSize - 1) / pageSize;
            string order = (orderby ?? "").Trim();
            // The order clause may arrive with or without its keywords. For example, "id desc"
            // becomes "order by id desc", while "ORDER BY id" is kept as it is.
            if (order.Length > 0 && !order.StartsWith("order by", StringComparison.OrdinalIgnoreCase))
            {
                order = "order by " + order;
            }
            // A pageIndex below 1 counts as page 1. For example, pageIndex 3 with pageSize 10
            // gives startRecord (3 - 1) * 10 = 20 and at most 10 rows.
            return Fill("select " + fields + " from " + from + condition + " " + order, null, (Math.Max(pageIndex, 1) - 1) * pageSize, pageSize);
        }
    }
}
