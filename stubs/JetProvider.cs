// Stand-in for the Microsoft Jet OLE DB provider (outside code that can't run here: Mono's OleDb has
// no Jet). An ADO.NET DbProviderFactory over Mono.Data.Sqlite: the connection string's Data Source
// (.mdb path, |DataDirectory| resolved) is opened as an SQLite file, and the project's Jet/T-SQL text
// is run as it is, with what SQLite lacks mapped here: TOP n / TOP(n) (also in sub-selects), dbo.
// prefixes, N'..' literals, getdate(), LEN(), @@IDENTITY. Parameters are bound by position, as Jet
// does, whatever their names (? or @name).
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using Mono.Data.Sqlite;

namespace Stubs.Jet
{
    public sealed class JetProviderFactory : DbProviderFactory
    {
        public static readonly JetProviderFactory Instance = new JetProviderFactory();

        public override DbConnection CreateConnection() { return new JetConnection(); }
        public override DbCommand CreateCommand() { return new JetCommand(); }
        /// <summary>
        /// This gives a SqliteParameter, while OleDbFactory gives an OleDbParameter. Callers only
        /// set its name and value.
        /// </summary>
        public override DbParameter CreateParameter() { return new SqliteParameter(); }
        public override DbDataAdapter CreateDataAdapter() { return new JetDataAdapter(); }
    }

    public sealed class JetDataAdapter : DbDataAdapter
    {
    }

    public sealed class JetConnection : DbConnection
    {
        private string connectionString = "";
        internal readonly SqliteConnection Inner = new SqliteConnection();

        public override string ConnectionString
        {
            get { return connectionString; }
            set
            {
                connectionString = value ?? "";
                DbConnectionStringBuilder builder = new DbConnectionStringBuilder { ConnectionString = connectionString };
                string path = builder.ContainsKey("Data Source") ? (string)builder["Data Source"] : "";
                string dataDirectory = AppDomain.CurrentDomain.GetData("DataDirectory") as string
                    ?? Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "App_Data");
                path = path.Replace("|DataDirectory|", dataDirectory.TrimEnd('/', '\\') + "/").Replace('\\', '/');
                Inner.ConnectionString = "Data Source=" + path + ";FailIfMissing=True";
            }
        }

        public override string Database { get { return ""; } }
        public override string DataSource { get { return Inner.DataSource; } }
        public override string ServerVersion { get { return Inner.ServerVersion; } }
        public override ConnectionState State { get { return Inner.State; } }
        public override void ChangeDatabase(string databaseName) { throw new NotSupportedException(); }
        public override void Open() { Inner.Open(); }
        public override void Close() { Inner.Close(); }
        protected override DbTransaction BeginDbTransaction(IsolationLevel isolationLevel) { return Inner.BeginTransaction(isolationLevel); }
        protected override DbCommand CreateDbCommand() { return new JetCommand { Connection = this }; }

        protected override void Dispose(bool disposing)
        {
            if (disposing) Inner.Dispose();
            base.Dispose(disposing);
        }
    }

    public sealed class JetCommand : DbCommand
    {
        private readonly SqliteCommand inner = new SqliteCommand();
        private readonly SqliteCommand parameters = new SqliteCommand();
        private JetConnection connection;

        public override string CommandText { get; set; }
        /// <summary>
        /// CommandTimeout is stored but never handed to the SQLite command, and it starts at 0.
        /// OleDbCommand's timeout defaults to 30 seconds and is applied.
        /// </summary>
        public override int CommandTimeout { get; set; }
        public override CommandType CommandType { get; set; }
        public override bool DesignTimeVisible { get; set; }
        public override UpdateRowSource UpdatedRowSource { get; set; }
        protected override DbConnection DbConnection { get { return connection; } set { connection = (JetConnection)value; } }
        protected override DbParameterCollection DbParameterCollection { get { return parameters.Parameters; } }
        protected override DbTransaction DbTransaction { get; set; }
        /// <summary>
        /// Cancel and Prepare are empty in this stub, so they neither stop nor prepare anything,
        /// unlike OleDbCommand.
        /// </summary>
        public override void Cancel() { }
        public override void Prepare() { }
        protected override DbParameter CreateDbParameter() { return new SqliteParameter(); }

        /// <summary>Translates the text and binds the parameters by position.</summary>
        private SqliteCommand Build()
        {
            int count;
            inner.Connection = connection.Inner;
            inner.CommandText = JetSql.Translate(CommandText, out count);
            inner.Parameters.Clear();
            for (int i = 0; i < count && i < parameters.Parameters.Count; i++)
            {
                object value = parameters.Parameters[i].Value;
                inner.Parameters.Add(new SqliteParameter("@p" + i, value ?? DBNull.Value));
            }
            return inner;
        }

        protected override DbDataReader ExecuteDbDataReader(CommandBehavior behavior) { return Build().ExecuteReader(behavior); }
        public override int ExecuteNonQuery() { return Build().ExecuteNonQuery(); }
        public override object ExecuteScalar() { return Build().ExecuteScalar(); }
    }

    /// <summary>Maps the Jet/T-SQL text onto SQLite's dialect.</summary>
    public static class JetSql
    {
        private static readonly Regex Literal = new Regex(@"N?'(?:[^']|'')*'", RegexOptions.Compiled);
        private static readonly Regex Placeholder = new Regex(@"(?<!@)@\w+|\?", RegexOptions.Compiled);
        private static readonly Regex Top = new Regex(@"\bselect(\s+distinct)?\s+top\s*\(?\s*(\d+)\s*\)?", RegexOptions.IgnoreCase | RegexOptions.Compiled);

        /// <param name="parameterCount">how many placeholders the text holds, numbered @p0, @p1, ...</param>
        public static string Translate(string sql, out int parameterCount)
        {
            // String literals are set aside so that nothing inside them is mapped.
            List<string> literals = new List<string>();
            string text = Literal.Replace(sql, m =>
            {
                literals.Add(m.Value.StartsWith("N", StringComparison.OrdinalIgnoreCase) ? m.Value.Substring(1) : m.Value);
                return "\u0001" + (literals.Count - 1) + "\u0002";
            });
            text = Regex.Replace(text, @"@@IDENTITY", "last_insert_rowid()", RegexOptions.IgnoreCase);
            text = Regex.Replace(text, @"\bgetdate\s*\(\s*\)", "datetime('now','localtime')", RegexOptions.IgnoreCase);
            text = Regex.Replace(text, @"\bLEN\s*\(", "LENGTH(", RegexOptions.IgnoreCase);
            text = Regex.Replace(text, @"\bdbo\.", "", RegexOptions.IgnoreCase);
            int count = 0;
            text = Placeholder.Replace(text, m => "@p" + count++);
            parameterCount = count;
            text = MoveTopToLimit(text);
            return Regex.Replace(text, "\u0001(\\d+)\u0002", m => literals[int.Parse(m.Groups[1].Value)]);
        }

        /// <summary>Each "select top n" becomes "select ... limit n" at the end of its own (sub-)select.</summary>
        private static string MoveTopToLimit(string text)
        {
            while (true)
            {
                MatchCollection matches = Top.Matches(text);
                if (matches.Count == 0) return text;
                Match last = matches[matches.Count - 1];
                int depth = 0, end = last.Index + last.Length;
                for (; end < text.Length; end++)
                {
                    char c = text[end];
                    if (c == '(') depth++;
                    else if (c == ')' && depth-- == 0) break;
                    else if (c == ';' && depth == 0) break;
                }
                StringBuilder sb = new StringBuilder(text);
                sb.Insert(end, " LIMIT " + last.Groups[2].Value + " ");
                sb.Remove(last.Index, last.Length);
                sb.Insert(last.Index, "select" + last.Groups[1].Value + " ");
                text = sb.ToString();
            }
        }
    }
}
