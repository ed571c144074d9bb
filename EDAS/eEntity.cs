/*
 * Maps one table row onto an in-memory set of named values and writes it back through OLE DB.
 * Subclass properties go through Get and Set, which key the values by the calling member's name,
 * so a property named like a column is filled by read and saved by update. read copies each column
 * of the first matching row into the values, except Sys_PK and Sys_GUID, which go to their own
 * fields. update keeps only the values whose names are real table columns and inserts or updates
 * depending on whether sys_PK is zero. load, loadBySys_PK, update and delete report failure by
 * returning false with lastError rather than throwing, and all need connection set first.
 */
using System;
using System.Collections.Generic;
using System.Data.OleDb;
using System.Globalization;
using System.Runtime.CompilerServices;

namespace EDAS
{
    /// <summary>One value of an entity: a column of its row, or a value added with addField.</summary>
    public class eField
    {
        public string name;
        /// <summary>
        /// Null and DBNull both read back through Get as default(T).
        /// </summary>
        public object value;
    }
}

namespace EDAS.eMSAccess
{
    /// <summary>
    /// The base of the EDOInvoice entities: one object holds one row of its table. The typed
    /// properties of an entity are columns of the same name; addField adds other values, which are
    /// saved too when the table has such a column. Every statement runs on `connection`, inside
    /// `transaction` when one is set.
    /// </summary>
    public abstract class eEntity
    {
        /// <summary>
        /// Set by the subclass constructor and concatenated into every statement.
        /// </summary>
        private readonly string table;
        /// <summary>
        /// Case-insensitive, so a column returned as "NOMBRE" and a property Nombre share one
        /// entry.
        /// </summary>
        private readonly Dictionary<string, EDAS.eField> fields = new Dictionary<string, EDAS.eField>(StringComparer.OrdinalIgnoreCase);

        public OleDbConnection connection;
        /// <summary>
        /// When set, every command is enlisted in it, so a caller can commit or roll back several
        /// entities together.
        /// </summary>
        public OleDbTransaction transaction;
        /// <summary>
        /// Empty after a successful database call; otherwise holds the exception message or the
        /// not-found text.
        /// </summary>
        public string lastError = "";
        /// <summary>
        /// Zero means the row has not been inserted yet, and update then inserts it.
        /// </summary>
        public long sys_PK;
        /// <summary>
        /// Written as a column on every save; after an insert it is also how the new key is found.
        /// </summary>
        public string sys_GUID = "";

        protected eEntity(string table)
        {
            this.table = table;
        }

        /// <summary>
        /// CallerMemberName makes a getter named Nombre read the entry "Nombre". A missing, null or
        /// DBNull value gives default(T), such as 0, false or null. Any other value is converted
        /// with the invariant culture: an Int32 column read through Get&lt;long&gt; becomes a long,
        /// and the string "12.5" read as a double becomes 12.5.
        /// </summary>
        protected T Get<T>([CallerMemberName] string name = null)
        {
            EDAS.eField f = field(name);
            if (f == null || f.value == null || f.value is DBNull) return default(T);
            if (f.value is T) return (T)f.value;
            // Throws when the value can't be converted to T, for example text read through
            // Get<DateTime> that isn't a date.
            return (T)Convert.ChangeType(f.value, typeof(T), CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Creates the entry on first use, even when no column has that name; update filters such
        /// entries out later.
        /// </summary>
        protected void Set(object value, [CallerMemberName] string name = null)
        {
            EDAS.eField f = field(name);
            if (f == null) addField(name, OleDbType.Variant, 0, value, false);
            else f.value = value;
        }

        /// <summary>
        /// Returns null for an unknown name, so callers use ?. on the result.
        /// </summary>
        public EDAS.eField field(string name)
        {
            EDAS.eField f;
            return fields.TryGetValue(name, out f) ? f : null;
        }

        /// <summary>
        /// Replaces any entry with the same name in any letter case, so the later call wins.
        /// </summary>
        public void addField(string name, OleDbType type, int size, object value, bool flag)
        {
            fields[name] = new EDAS.eField { name = name, value = value };
        }

        /// <summary>Starts a new row: no key, a new GUID (32 upper-case hex digits) and no values.</summary>
        public void addNew()
        {
            sys_PK = 0;
            sys_GUID = Guid.NewGuid().ToString("N").ToUpper();
            // The entries are kept and only their values are cleared, so the next update writes
            // each known column as NULL unless it has been set again.
            foreach (EDAS.eField f in fields.Values) f.value = null;
        }

        public bool loadBySys_PK(long pk)
        {
            // OLE DB binds ? placeholders by position, so the parameter name has no effect.
            return read("SELECT * FROM " + table + " WHERE Sys_PK=?", pk);
        }

        /// <summary>Loads the first row that the SQL condition gives; false, with lastError, when there is none.</summary>
        public bool load(string where)
        {
            // The condition is appended as written, and only the first row it returns is read.
            return read("SELECT * FROM " + table + " WHERE " + where, null);
        }

        private bool read(string sql, object pk)
        {
            try
            {
                using (OleDbCommand cmd = command(sql))
                {
                    if (pk != null) cmd.Parameters.AddWithValue("@pk", pk);
                    using (OleDbDataReader r = cmd.ExecuteReader())
                    {
                        // When nothing matches, the values from any earlier load are left as they
                        // were.
                        if (!r.Read())
                        {
                            lastError = "No se encontró el registro en " + table + ".";
                            return false;
                        }
                        // Entries for names this row doesn't have keep their earlier values.
                        for (int i = 0; i < r.FieldCount; i++)
                        {
                            object v = r.IsDBNull(i) ? null : r.GetValue(i);
                            string col = r.GetName(i);
                            // Convert.ToInt64(null) gives 0 and Convert.ToString(null) gives "",
                            // so NULL keys come out as "no key" and "no GUID".
                            if (col.Equals("Sys_PK", StringComparison.OrdinalIgnoreCase)) sys_PK = Convert.ToInt64(v);
                            else if (col.Equals("Sys_GUID", StringComparison.OrdinalIgnoreCase)) sys_GUID = Convert.ToString(v);
                            else Set(v, col);
                        }
                    }
                }
                lastError = "";
                return true;
            }
            catch (Exception ex)
            {
                lastError = ex.Message;
                return false;
            }
        }

        /// <summary>Inserts the row when it has no key yet (and then reads its new key), else updates it.</summary>
        public bool update()
        {
            try
            {
                HashSet<string> columns = tableColumns();
                bool isNew = sys_PK == 0;
                // A GUID is needed before an insert, because the new key is read back by searching
                // for it.
                if (string.IsNullOrEmpty(sys_GUID)) sys_GUID = Guid.NewGuid().ToString("N").ToUpper();
                // Only a new row gets a creation time, and one already set is kept.
                if (isNew && columns.Contains("Sys_DTCreated") && field("Sys_DTCreated")?.value == null) Set(DateTime.Now, "Sys_DTCreated");
                if (columns.Contains("Sys_TimeStamp")) Set(DateTime.Now, "Sys_TimeStamp");
                // Sys_GUID always comes first, and names and values grow together, so each name
                // lines up with its ? placeholder.
                var names = new List<string> { "Sys_GUID" };
                var values = new List<object> { sys_GUID };
                foreach (EDAS.eField f in fields.Values)
                {
                    // Values without a matching column stay in memory only; Sys_PK and Sys_GUID
                    // are skipped so they are not written twice.
                    if (!columns.Contains(f.name) || f.name.Equals("Sys_PK", StringComparison.OrdinalIgnoreCase)
                        || f.name.Equals("Sys_GUID", StringComparison.OrdinalIgnoreCase)) continue;
                    names.Add(f.name);
                    // A parameter needs DBNull.Value to send SQL NULL.
                    values.Add(f.value ?? DBNull.Value);
                }
                // For example, with only Nombre besides Sys_GUID, a new row gives "INSERT INTO
                // Pais (Sys_GUID, Nombre) VALUES (?, ?)" and an existing one gives "UPDATE Pais
                // SET Sys_GUID=?, Nombre=? WHERE Sys_PK=?".
                string sql = isNew
                    ? "INSERT INTO " + table + " (" + string.Join(", ", names) + ") VALUES (" + string.Join(", ", names.ConvertAll(n => "?")) + ")"
                    : "UPDATE " + table + " SET " + string.Join(", ", names.ConvertAll(n => n + "=?")) + " WHERE Sys_PK=?";
                using (OleDbCommand cmd = command(sql))
                {
                    foreach (object v in values) cmd.Parameters.AddWithValue("?", v);
                    // The key goes last to match the trailing WHERE placeholder.
                    if (!isNew) cmd.Parameters.AddWithValue("?", sys_PK);
                    cmd.ExecuteNonQuery();
                }
                if (isNew)
                    using (OleDbCommand cmd = command("SELECT Sys_PK FROM " + table + " WHERE Sys_GUID=?"))
                    {
                        cmd.Parameters.AddWithValue("?", sys_GUID);
                        sys_PK = Convert.ToInt64(cmd.ExecuteScalar());
                    }
                lastError = "";
                return true;
            }
            catch (Exception ex)
            {
                lastError = ex.Message;
                return false;
            }
        }

        /// <summary>
        /// Deletes by the key passed in, not by this object's sys_PK, and leaves the object's
        /// values unchanged; it returns true even when no row matched.
        /// </summary>
        public bool delete(long pk)
        {
            try
            {
                using (OleDbCommand cmd = command("DELETE FROM " + table + " WHERE Sys_PK=?"))
                {
                    cmd.Parameters.AddWithValue("?", pk);
                    cmd.ExecuteNonQuery();
                }
                lastError = "";
                return true;
            }
            catch (Exception ex)
            {
                lastError = ex.Message;
                return false;
            }
        }

        private HashSet<string> tableColumns()
        {
            var set = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
            // WHERE 1=0 returns no rows, but the reader still describes every column.
            using (OleDbCommand cmd = command("SELECT * FROM " + table + " WHERE 1=0"))
            using (OleDbDataReader r = cmd.ExecuteReader())
                for (int i = 0; i < r.FieldCount; i++) set.Add(r.GetName(i));
            return set;
        }

        private OleDbCommand command(string sql)
        {
            return new OleDbCommand(sql, connection, transaction);
        }
    }
}
