// Stand-in for the Jet OLE DB provider (Microsoft.Jet.OLEDB.4.0), which does not exist off Windows.
// It declares the System.Data.OleDb classes that FactuDesk calls (called members only) and hands
// every statement on to SQLite through Mono.Data.Sqlite: the company database.dge is a SQLite file.
// Statements are rewritten from the Jet forms the code uses by JetSql; `?` and `@name` parameters
// are bound in order, as Jet binds them; YESNO columns read back as booleans (-1 is true).
using System.Collections;
using System.Collections.Generic;
using System.Data.Common;
using System.Linq;
using Mono.Data.Sqlite;

namespace System.Data.OleDb
{
    /// <summary>
    /// Imitates the System.Data.OleDb classes over a SQLite connection. OleDbConnection.Open opens
    /// the Data Source file as SQLite, and OleDbCommand.Build rewrites the text with JetSql and
    /// binds the first parameters by position from the shared collection. OleDbDataReader wraps the
    /// SQLite reader and owns its command, disposing it on Close. SQLite errors surface as
    /// OleDbException. OleDbType declares only a handful of the real enum's members.
    /// </summary>
    public enum OleDbType
    {
        Integer, Currency, Date, Variant, BigInt, DBTimeStamp, VarChar, VarWChar
    }

    public sealed class OleDbConnectionStringBuilder : DbConnectionStringBuilder
    {
        public OleDbConnectionStringBuilder() { }
        public OleDbConnectionStringBuilder(string connectionString) { ConnectionString = connectionString; }
        public string Provider { get { return Get("Provider"); } set { this["Provider"] = value; } }
        public string DataSource { get { return Get("Data Source"); } set { this["Data Source"] = value; } }
        private string Get(string key) { object v; return TryGetValue(key, out v) ? Convert.ToString(v) : ""; }
    }

    public sealed class OleDbConnection : DbConnection
    {
        internal SqliteConnection Inner;
        private string connectionString = "";

        public OleDbConnection() { }
        public OleDbConnection(string connectionString) { ConnectionString = connectionString; }

        public override string ConnectionString { get { return connectionString; } set { connectionString = value ?? ""; } }
        public override string Database { get { return ""; } }
        public override string DataSource { get { return new OleDbConnectionStringBuilder(connectionString).DataSource; } }
        /// <summary>
        /// This is a fixed string and is given even while closed, whereas the real OleDbConnection
        /// reads the version from the provider and throws InvalidOperationException when the
        /// connection is closed.
        /// </summary>
        public override string ServerVersion { get { return "04.00.0000"; } }
        public override ConnectionState State { get { return Inner == null ? ConnectionState.Closed : Inner.State; } }
        public override void ChangeDatabase(string databaseName) { }

        /// <summary>
        /// The Provider keyword is never read, and the state is not checked: a second Open replaces
        /// Inner without closing the first SQLite connection, where the real class throws
        /// InvalidOperationException.
        /// </summary>
        public override void Open()
        {
            // Jet opens an existing file only; the path is written the Windows way by the code.
            string path = DataSource.Replace('\\', IO.Path.DirectorySeparatorChar);
            if (!IO.File.Exists(path)) throw new OleDbException("No se pudo encontrar el archivo '" + DataSource + "'.");
            Inner = new SqliteConnection("Data Source=" + path + ";Version=3;");
            Inner.Open();
        }

        public override void Close()
        {
            if (Inner != null) { Inner.Close(); Inner.Dispose(); Inner = null; }
        }

        public new OleDbTransaction BeginTransaction() { return (OleDbTransaction)BeginDbTransaction(IsolationLevel.Unspecified); }
        /// <summary>
        /// isolationLevel is ignored here. On a closed connection Inner is null and this fails with
        /// NullReferenceException, while the real class throws InvalidOperationException.
        /// </summary>
        protected override DbTransaction BeginDbTransaction(IsolationLevel isolationLevel)
        {
            return new OleDbTransaction(this, Inner.BeginTransaction());
        }

        public new OleDbCommand CreateCommand() { return new OleDbCommand("", this); }
        protected override DbCommand CreateDbCommand() { return CreateCommand(); }

        protected override void Dispose(bool disposing) { if (disposing) Close(); base.Dispose(disposing); }
    }

    public sealed class OleDbTransaction : DbTransaction
    {
        internal readonly SqliteTransaction Inner;
        private readonly OleDbConnection connection;
        internal OleDbTransaction(OleDbConnection connection, SqliteTransaction inner) { this.connection = connection; Inner = inner; }
        public new OleDbConnection Connection { get { return connection; } }
        protected override DbConnection DbConnection { get { return connection; } }
        public override IsolationLevel IsolationLevel { get { return Inner.IsolationLevel; } }
        public override void Commit() { Inner.Commit(); }
        public override void Rollback() { Inner.Rollback(); }
        // As in Jet, disposing a transaction that was neither committed nor rolled back rolls it back.
        protected override void Dispose(bool disposing) { if (disposing) Inner.Dispose(); base.Dispose(disposing); }
    }

    public sealed class OleDbException : DbException
    {
        public OleDbException(string message) : base(message) { }
        public OleDbException(string message, Exception inner) : base(message, inner) { }
    }

    public sealed class OleDbParameter : DbParameter
    {
        /// <summary>
        /// OleDbType and DbType are kept apart: setting one does not change the other, unlike the
        /// real parameter, which keeps them in step. Build binds only Value, so neither type
        /// reaches SQLite.
        /// </summary>
        private OleDbType oleDbType = OleDbType.VarWChar;

        public OleDbParameter() { }
        public OleDbParameter(string name, object value) { ParameterName = name; Value = value; }

        public OleDbType OleDbType { get { return oleDbType; } set { oleDbType = value; } }
        public override DbType DbType { get; set; }
        public override ParameterDirection Direction { get; set; } = ParameterDirection.Input;
        public override bool IsNullable { get; set; }
        public override string ParameterName { get; set; }
        public override int Size { get; set; }
        public override string SourceColumn { get; set; }
        public override bool SourceColumnNullMapping { get; set; }
        public override object Value { get; set; }
        public override void ResetDbType() { }
    }

    public sealed class OleDbParameterCollection : DbParameterCollection
    {
        private readonly List<OleDbParameter> items = new List<OleDbParameter>();

        public OleDbParameter Add(OleDbParameter p) { items.Add(p); return p; }
        public OleDbParameter AddWithValue(string name, object value) { return Add(new OleDbParameter(name, value)); }
        public new OleDbParameter this[int index] { get { return items[index]; } set { items[index] = value; } }

        public override int Add(object value) { items.Add((OleDbParameter)value); return items.Count - 1; }
        public override void AddRange(Array values) { foreach (object v in values) Add(v); }
        public override void Clear() { items.Clear(); }
        public override bool Contains(object value) { return items.Contains(value as OleDbParameter); }
        public override bool Contains(string value) { return IndexOf(value) >= 0; }
        public override void CopyTo(Array array, int index) { ((ICollection)items).CopyTo(array, index); }
        public override int Count { get { return items.Count; } }
        public override IEnumerator GetEnumerator() { return items.GetEnumerator(); }
        public override int IndexOf(object value) { return items.IndexOf(value as OleDbParameter); }
        public override int IndexOf(string parameterName) { return items.FindIndex(p => string.Equals(p.ParameterName, parameterName, StringComparison.OrdinalIgnoreCase)); }
        public override void Insert(int index, object value) { items.Insert(index, (OleDbParameter)value); }
        public override bool IsFixedSize { get { return false; } }
        public override bool IsReadOnly { get { return false; } }
        public override bool IsSynchronized { get { return false; } }
        public override void Remove(object value) { items.Remove(value as OleDbParameter); }
        public override void RemoveAt(int index) { items.RemoveAt(index); }
        public override void RemoveAt(string parameterName) { items.RemoveAt(IndexOf(parameterName)); }
        public override object SyncRoot { get { return items; } }
        protected override DbParameter GetParameter(int index) { return items[index]; }
        /// <summary>
        /// A missing name gives -1 from IndexOf and so ArgumentOutOfRangeException from the list,
        /// where the real collection throws IndexOutOfRangeException.
        /// </summary>
        protected override DbParameter GetParameter(string parameterName) { return items[IndexOf(parameterName)]; }
        protected override void SetParameter(int index, DbParameter value) { items[index] = (OleDbParameter)value; }
        protected override void SetParameter(string parameterName, DbParameter value) { items[IndexOf(parameterName)] = (OleDbParameter)value; }
    }

    public sealed class OleDbCommand : DbCommand
    {
        private readonly OleDbParameterCollection parameters = new OleDbParameterCollection();

        public OleDbCommand() { }
        public OleDbCommand(string cmdText, OleDbConnection connection) { CommandText = cmdText; Connection = connection; }
        public OleDbCommand(string cmdText, OleDbConnection connection, OleDbTransaction transaction) : this(cmdText, connection) { Transaction = transaction; }

        public override string CommandText { get; set; }
        public override int CommandTimeout { get; set; } = 30;
        public override CommandType CommandType { get; set; } = CommandType.Text;
        public override bool DesignTimeVisible { get; set; }
        public override UpdateRowSource UpdatedRowSource { get; set; }
        public new OleDbConnection Connection { get; set; }
        public new OleDbTransaction Transaction { get; set; }
        public new OleDbParameterCollection Parameters { get { return parameters; } }
        protected override DbConnection DbConnection { get { return Connection; } set { Connection = (OleDbConnection)value; } }
        protected override DbParameterCollection DbParameterCollection { get { return parameters; } }
        protected override DbTransaction DbTransaction { get { return Transaction; } set { Transaction = (OleDbTransaction)value; } }
        /// <summary>
        /// Cancel and Prepare do nothing in this stub, and CommandTimeout and CommandType are
        /// stored but never read by Build.
        /// </summary>
        public override void Cancel() { }
        public override void Prepare() { }
        public new OleDbParameter CreateParameter() { return new OleDbParameter(); }
        protected override DbParameter CreateDbParameter() { return CreateParameter(); }

        /// <summary>The SQLite command for this statement: the text rewritten from Jet, the parameters bound in order.</summary>
        private SqliteCommand Build()
        {
            if (Connection == null || Connection.Inner == null)
                throw new InvalidOperationException("ExecuteReader: Connection property has not been initialized or is closed.");
            // Transaction is neither checked nor handed to the SQLite command. The real
            // OleDbCommand throws InvalidOperationException when its connection has a pending
            // local transaction and Transaction is unset, or belongs to another connection.
            SqliteCommand cmd = Connection.Inner.CreateCommand();
            int count;
            cmd.CommandText = JetSql.Rewrite(CommandText, out count);
            if (count > parameters.Count)
                throw new OleDbException("No value given for one or more required parameters.");
            for (int i = 0; i < count; i++)
                cmd.Parameters.Add(new SqliteParameter { Value = JetSql.ToSqlite(parameters[i].Value) });
            return cmd;
        }

        private T Run<T>(Func<SqliteCommand, T> action)
        {
            using (SqliteCommand cmd = Build())
            {
                try { return action(cmd); }
                catch (SqliteException ex) { throw new OleDbException(ex.Message, ex); }
            }
        }

        public override int ExecuteNonQuery() { return Run(c => c.ExecuteNonQuery()); }
        public override object ExecuteScalar()
        {
            using (OleDbDataReader r = ExecuteReader())
                return r.Read() && r.FieldCount > 0 ? r.GetValue(0) : null;
        }
        public new OleDbDataReader ExecuteReader() { return ExecuteReader(CommandBehavior.Default); }
        public new OleDbDataReader ExecuteReader(CommandBehavior behavior)
        {
            SqliteCommand cmd = Build();
            try { return new OleDbDataReader(cmd, cmd.ExecuteReader(behavior)); }
            catch (SqliteException ex) { cmd.Dispose(); throw new OleDbException(ex.Message, ex); }
        }
        protected override DbDataReader ExecuteDbDataReader(CommandBehavior behavior) { return ExecuteReader(behavior); }
    }

    public sealed class OleDbDataReader : DbDataReader
    {
        private readonly SqliteCommand command;
        private readonly SqliteDataReader inner;
        internal OleDbDataReader(SqliteCommand command, SqliteDataReader inner) { this.command = command; this.inner = inner; }

        private bool IsYesNo(int i)
        {
            string t = (inner.GetDataTypeName(i) ?? "").ToUpperInvariant();
            return t == "YESNO" || t == "BIT" || t == "BOOLEAN" || t == "LOGICAL";
        }
        public override object GetValue(int i)
        {
            object v = inner.GetValue(i);
            if (v is DBNull || !IsYesNo(i)) return v;
            return v is bool ? v : (object)(Convert.ToInt64(v) != 0);
        }
        public override Type GetFieldType(int i) { return IsYesNo(i) ? typeof(bool) : inner.GetFieldType(i); }
        public override int GetValues(object[] values)
        {
            int n = Math.Min(values.Length, FieldCount);
            for (int i = 0; i < n; i++) values[i] = GetValue(i);
            return n;
        }
        public override object this[int i] { get { return GetValue(i); } }
        public override object this[string name] { get { return GetValue(GetOrdinal(name)); } }
        public override bool GetBoolean(int i) { return Convert.ToBoolean(GetValue(i)); }
        public override byte GetByte(int i) { return Convert.ToByte(GetValue(i)); }
        public override long GetBytes(int i, long fieldOffset, byte[] buffer, int bufferoffset, int length) { return inner.GetBytes(i, fieldOffset, buffer, bufferoffset, length); }
        public override char GetChar(int i) { return inner.GetChar(i); }
        public override long GetChars(int i, long fieldoffset, char[] buffer, int bufferoffset, int length) { return inner.GetChars(i, fieldoffset, buffer, bufferoffset, length); }
        public override string GetDataTypeName(int i) { return inner.GetDataTypeName(i); }
        public override DateTime GetDateTime(int i) { return Convert.ToDateTime(GetValue(i)); }
        public override decimal GetDecimal(int i) { return Convert.ToDecimal(GetValue(i)); }
        public override double GetDouble(int i) { return Convert.ToDouble(GetValue(i)); }
        public override float GetFloat(int i) { return Convert.ToSingle(GetValue(i)); }
        public override Guid GetGuid(int i) { return inner.GetGuid(i); }
        public override short GetInt16(int i) { return Convert.ToInt16(GetValue(i)); }
        public override int GetInt32(int i) { return Convert.ToInt32(GetValue(i)); }
        public override long GetInt64(int i) { return Convert.ToInt64(GetValue(i)); }
        public override string GetName(int i) { return inner.GetName(i); }
        public override int GetOrdinal(string name) { return inner.GetOrdinal(name); }
        public override string GetString(int i) { return Convert.ToString(GetValue(i)); }
        public override bool IsDBNull(int i) { return inner.IsDBNull(i); }
        public override DataTable GetSchemaTable() { return inner.GetSchemaTable(); }
        public override int FieldCount { get { return inner.FieldCount; } }
        public override bool HasRows { get { return inner.HasRows; } }
        public override bool IsClosed { get { return inner.IsClosed; } }
        public override int RecordsAffected { get { return inner.RecordsAffected; } }
        public override int Depth { get { return 0; } }
        public override bool NextResult() { return inner.NextResult(); }
        public override bool Read() { return inner.Read(); }
        public override IEnumerator GetEnumerator() { return new DbEnumerator(this, false); }
        public override void Close() { inner.Close(); command.Dispose(); }
        protected override void Dispose(bool disposing) { if (disposing) Close(); base.Dispose(disposing); }
    }

    public sealed class OleDbDataAdapter : DbDataAdapter
    {
        public OleDbDataAdapter() { }
        public OleDbDataAdapter(OleDbCommand selectCommand) { SelectCommand = selectCommand; }
        public new OleDbCommand SelectCommand { get { return (OleDbCommand)base.SelectCommand; } set { base.SelectCommand = value; } }
    }
}
