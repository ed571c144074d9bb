using System;
using System.Data;
using System.Data.OleDb;
using System.IO;
using System.Windows.Forms;

namespace CFDIRetencionesPagos.UI
{
    /// <summary>
    /// Objeto principal del módulo de constancias de retenciones y pagos. Lo crea el programa
    /// principal y le asigna la conexión abierta de la empresa; las ventanas del módulo leen y escriben por
    /// medio de él. Mientras Trans está abierta, todas sus lecturas y comandos corren dentro de ella.
    /// </summary>
    public partial class cMain
    {
        /// <summary>
        /// La conexión abierta de la empresa; la asigna el programa principal al crear el objeto.
        /// </summary>
        public OleDbConnection Conexion { get; set; }

        /// <summary>
        /// La transacción en curso sobre Conexion; null cuando no hay ninguna.
        /// </summary>
        public OleDbTransaction Trans { get; set; }

        public string LastError { get; private set; }

        #region Configuración
        /// <summary>
        /// Carpeta de los XML de las constancias, terminada en "\". Por omisión, la carpeta
        /// Retenciones junto a la base de datos de la empresa; se crea si no existe.
        /// </summary>
        public string CFDFolder
        {
            get
            {
                string Carpeta = cRegistry.getvalue("CFDFolder", Path.GetDirectoryName(Conexion.DataSource) + "\\Retenciones\\");
                if (!Carpeta.EndsWith("\\"))
                    Carpeta += "\\";
                Directory.CreateDirectory(Carpeta);
                return Carpeta;
            }
        }

        /// <summary>
        /// Nombre del XML de una constancia, con la extensión; @serie, @folio y @receptorrfc se
        /// sustituyen por los de la constancia.
        /// </summary>
        public string CFDNamePattern
        {
            get { return cRegistry.getvalue("CFDNamePattern", "@serie@folio_@receptorrfc.xml"); }
        }
        #endregion

        #region Acceso a datos
        /// <summary>
        /// Un comando sobre Conexion, dentro de Trans si hay una abierta, con los Valores como
        /// parámetros de sus "?" en el mismo orden.
        /// </summary>
        private OleDbCommand crearComando(string SQL, params object[] Valores)
        {
            OleDbCommand Comando = Conexion.CreateCommand();
            Comando.CommandText = SQL;
            if (Trans != null)
                Comando.Transaction = Trans;
            foreach (object Valor in Valores)
                Comando.Parameters.AddWithValue("@" + Comando.Parameters.Count, Valor);
            return Comando;
        }

        /// <summary>
        /// Primera columna del primer renglón de la consulta; null si no devuelve renglones.
        /// </summary>
        public dynamic getValue(string SQL, params object[] Valores)
        {
            using (OleDbCommand Comando = crearComando(SQL, Valores))
                return Comando.ExecuteScalar();
        }

        /// <summary>
        /// Valor de un campo del registro Sys_PK de la tabla; DBNull si no existe.
        /// </summary>
        public dynamic getValue(string Tabla, long Sys_PK, string Campo)
        {
            return getValue("SELECT " + Campo + " FROM " + Tabla + " WHERE Sys_PK = ?;", Sys_PK) ?? DBNull.Value;
        }

        /// <summary>
        /// Valor de un campo del registro de la tabla que tiene ese Sys_GUID; DBNull si no existe.
        /// </summary>
        public dynamic getValue(string Tabla, string Sys_GUID, string Campo)
        {
            return getValue("SELECT " + Campo + " FROM " + Tabla + " WHERE Sys_GUID = ?;", Sys_GUID) ?? DBNull.Value;
        }

        public DataTable getDataTable(string SQL, params object[] Valores)
        {
            DataTable Tabla = new DataTable();
            using (OleDbCommand Comando = crearComando(SQL, Valores))
            using (OleDbDataAdapter Adaptador = new OleDbDataAdapter(Comando))
                Adaptador.Fill(Tabla);
            return Tabla;
        }

        /// <summary>
        /// Ejecuta la instrucción y devuelve los renglones afectados; -1 con LastError si falla.
        /// </summary>
        public int executeCommand(string SQL)
        {
            try
            {
                using (OleDbCommand Comando = crearComando(SQL))
                    return Comando.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                LastError = ex.Message;
                return -1;
            }
        }

        /// <summary>
        /// Un parámetro del comando (quien llama lo agrega); null se envía como DBNull.
        /// </summary>
        public OleDbParameter createParameter(string Nombre, object Valor, OleDbType Tipo, OleDbCommand Comando)
        {
            OleDbParameter Parametro = Comando.CreateParameter();
            Parametro.ParameterName = "@" + Nombre;
            Parametro.OleDbType = Tipo;
            Parametro.Value = Valor ?? DBNull.Value;
            return Parametro;
        }
        #endregion

        #region Utilerías
        /// <summary>
        /// KeyPress de las cajas de importes: deja pasar dígitos, teclas de control y un solo punto
        /// decimal.
        /// </summary>
        public void soloDecimales(object sender, KeyPressEventArgs e)
        {
            if (char.IsControl(e.KeyChar) || char.IsDigit(e.KeyChar))
                return;
            if (e.KeyChar == '.' && !((Control)sender).Text.Contains("."))
                return;
            e.Handled = true;
        }

        public string doBase64FromFile(string Archivo)
        {
            return Convert.ToBase64String(File.ReadAllBytes(Archivo));
        }
        #endregion
    }
}
