using System;
using System.Collections;
using System.Data.OleDb;

namespace UIInvoice
{
    /// <summary>
    /// Permite almacenar datos de manera dinámica en los combobox
    /// </summary>
    public class cFieldValue
    {
        public object key, value, tag;

        public cFieldValue()
        {
        
        }

        public cFieldValue(object oKey, object oValue)
        {
            key = oKey;
            value = oValue;
        }

        public cFieldValue(object oKey, object oValue, object oTag)
        {
            key = oKey;
            value = oValue;
            tag = oTag;
        }

        /// <summary>
        /// The combo box shows this text; value must not be null, or ToString throws.
        /// </summary>
        public override string ToString()
        {
            return value.ToString();
        }

        /// <summary>
        /// Fills the items of a combo or list box with one cFieldValue per row of the query, whose
        /// ? take the given values in order: key the first column, value the second.
        /// </summary>
        public static void llenar(IList items, OleDbConnection connection, string sql, params object[] valores)
        {
            OleDbCommand cmd = new OleDbCommand(sql, connection);
            foreach (object v in valores)
                cmd.Parameters.AddWithValue("?", v);
            items.Clear();
            using (OleDbDataReader rs = cmd.ExecuteReader())
            {
                while (rs.Read())
                    items.Add(new cFieldValue(rs.GetValue(0), Convert.ToString(rs.GetValue(1))));
            }
        }

        /// <summary>The index of the item whose key is the given key, or -1.</summary>
        public static int indice(IList items, long key)
        {
            for (int i = 0; i < items.Count; i++)
                if (Convert.ToInt64(((cFieldValue)items[i]).key) == key) return i;
            return -1;
        }
    }
}
