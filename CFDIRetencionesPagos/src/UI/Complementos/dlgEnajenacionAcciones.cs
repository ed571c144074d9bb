/*
 * Reads and writes one ut_crpc_EnajenacionAcciones row, linked through FK_Constancia_Complemento
 * to PKConstancia. The constructor loads any existing row into the three text boxes, and Aceptar
 * validates, saves and then closes. Saving runs in a transaction opened on the shared ObjMain
 * connection and kept in ObjMain.Trans. When PKComplemento is 0 the save inserts a new row;
 * otherwise it updates only the columns whose text differs from the stored value. PKComplemento
 * and GUIDComplemento are set either by loading or by an insert, and they decide which path the
 * save takes.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using CFDIRetencionesPagos.BL.Complementos;
using System.Data;

namespace CFDIRetencionesPagos.UI.Complementos
{
    public partial class dlgEnajenacionAcciones : Form
    {

        /// <summary>
        /// Stays 0 until a row is loaded or inserted; guardarDatos treats 0 as the signal to INSERT
        /// instead of UPDATE.
        /// </summary>
        public long PKComplemento { get; private set; }
        public long PKConstancia { get; private set; }

        public EnajenaciondeAcciones Complemento { get; private set; }
        public cMain ObjMain { get; private set; }

        /// <summary>
        /// Holds the Sys_GUID of the loaded row, or the 32-character uppercase hex value generated
        /// on insert, which is then used to read back the new Sys_PK.
        /// </summary>
        public string GUIDComplemento { get; private set; }

        public dlgEnajenacionAcciones(cMain ObjMain, long PKConstancia = 0)
        {
            // InitializeComponent must run before cargarDatos, because cargarDatos writes into the
            // text boxes that InitializeComponent creates.
            InitializeComponent();

            PKComplemento = 0;
            // A PKConstancia of 0, the default, skips the database read and starts with an empty
            // Complemento.
            this.PKConstancia = PKConstancia;
            this.ObjMain = ObjMain;
            cargarDatos();
        }

        /// <summary>
        /// Handles KeyPress for both Ganancia and Perdida, as wired in the designer, by passing the
        /// event to ObjMain.soloDecimales.
        /// </summary>
        private void Perdida_KeyPress(object sender, KeyPressEventArgs e)
        {
            ObjMain.soloDecimales(sender, e);

        }

        private void btnAceptar_Click(object sender, EventArgs e)
        {
            // The dialog closes only when validation and the save both succeed; otherwise it stays
            // open with the entered values.
            if (!Validar())
                return;
            if (!guardarDatos())
                return;
            Close();
        }

        private void dlgEnajenacionAcciones_Load(object sender, EventArgs e)
        {

        }

        public void cargarDatos()
        {
            try
            {
                if (PKConstancia > 0)
                {
                    // Only the first matching row is read; if there is none, Complemento stays
                    // null, the boxes stay empty and PKComplemento stays 0, so the save inserts.
                    var sentencia = "SELECT Sys_PK, Sys_GUID, ContratoIntermediacion, Ganancia, Perdida FROM ut_crpc_EnajenacionAcciones WHERE FK_Constancia_Complemento = " + PKConstancia + ";";
                    var dt = ObjMain.getDataTable(sentencia);
                    if (dt.Rows.Count >= 1)
                    {
                        Complemento = new EnajenaciondeAcciones();
                        PKComplemento = Convert.ToInt64(dt.Rows[0]["Sys_PK"]);
                        Complemento.GUID = dt.Rows[0]["Sys_GUID"].ToString();
                        GUIDComplemento = dt.Rows[0]["Sys_GUID"].ToString();
                        Complemento.ContratoIntermediacion =  dt.Rows[0]["ContratoIntermediacion"].ToString();
                        // A NULL Ganancia or Perdida makes Convert.ToDecimal throw, and the catch
                        // below turns that into an error message.
                        Complemento.Ganancia = Convert.ToDecimal(dt.Rows[0]["Ganancia"]);
                        Complemento.Perdida = Convert.ToDecimal(dt.Rows[0]["Perdida"]);
                    }
                    if (Complemento != null)
                    {
                        ContratoIntermediacion.Text = Complemento.ContratoIntermediacion;
                        Ganancia.Text = Complemento.Ganancia.ToString();
                        Perdida.Text = Complemento.Perdida.ToString();
                    }
                }
                else
                {
                    Complemento = new EnajenaciondeAcciones();
                }
                
            }
            catch (Exception x)
            {
                MessageBox.Show(this, x.Message, "FactuDesk", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private bool guardarDatos()
        {
            // The transaction is stored in ObjMain.Trans and is disposed and cleared in the
            // finally block on every path, including the early return.
            ObjMain.Trans = ObjMain.Conexion.BeginTransaction();

            var Comando = ObjMain.Conexion.CreateCommand();
            Comando.Transaction = ObjMain.Trans;
            Comando.CommandType = CommandType.Text;
            Comando.CommandTimeout = 360;
            // The '#' characters are copied literally, so the timestamp is embedded as #yyyy/MM/dd
            // HH:mm:ss# directly in the SQL text.
            var DateNow = DateTime.Now.ToString("#yyyy/MM/dd HH:mm:ss#");

            try
            {
                if (this.PKComplemento == 0)
                {
                    this.GUIDComplemento = Guid.NewGuid().ToString().ToUpper().Replace("-", "");

                    // {0} fills both Sys_TimeStamp and Sys_DTCreated, and {2} is quoted as text.
                    // The user's values go in as parameters, added below in the same order as
                    // their placeholders, because OleDb binds parameters by position.
                    var insertSQL = string.Format("INSERT INTO ut_crpc_EnajenacionAcciones (Sys_TimeStamp, Sys_GUID, Sys_DTCreated, ContratoIntermediacion, Ganancia, Perdida, FK_Constancia_Complemento) VALUES ({0}, '{2}', {0}, @ContratoIntermediacion, @Ganancia, @Perdida, {1});", DateNow, this.PKConstancia, this.GUIDComplemento);

                    Comando.CommandText = insertSQL;

                    Comando.Parameters.Add(ObjMain.createParameter("ContratoIntermediacion", ContratoIntermediacion.Text, System.Data.OleDb.OleDbType.VarChar, Comando));
                    // An empty box becomes 0; non-numeric text makes Convert.ToDecimal throw,
                    // which leads to a rollback.
                    Comando.Parameters.Add(ObjMain.createParameter("Ganancia", Convert.ToDecimal(string.IsNullOrEmpty(Ganancia.Text) ? "0" : Ganancia.Text), System.Data.OleDb.OleDbType.Currency, Comando));
                    Comando.Parameters.Add(ObjMain.createParameter("Perdida", Convert.ToDecimal(string.IsNullOrEmpty(Perdida.Text) ? "0" : Perdida.Text), System.Data.OleDb.OleDbType.Currency, Comando));

                }
                else
                {
                    // The {0} placed right after the timestamp receives the changed-column list.
                    // For example, ", Ganancia = @Ganancia" yields SET Sys_TimeStamp = #...#,
                    // Ganancia = @Ganancia WHERE Sys_PK = ...
                    string updateSQL = "UPDATE ut_crpc_EnajenacionAcciones SET Sys_TimeStamp = " + DateTime.Now.ToString("#yyyy/MM/dd HH:mm:ss#") + "{0} WHERE Sys_PK = " + this.PKComplemento + ";";

                    Dictionary<string, string> dict = new Dictionary<string, string>();
                    // Each column is compared as trimmed text against the stored value, so equal
                    // numbers formatted differently still count as a change and are rewritten.
                    if (ContratoIntermediacion.Text.Trim() != ObjMain.getValue("ut_crpc_EnajenacionAcciones", this.PKComplemento, "ContratoIntermediacion").ToString().Trim())
                    {
                        dict.Add("ContratoIntermediacion", "@ContratoIntermediacion");
                        Comando.Parameters.Add(ObjMain.createParameter("ContratoIntermediacion", ContratoIntermediacion.Text, System.Data.OleDb.OleDbType.VarChar, Comando));
                    }
                    if (Ganancia.Text.Trim() != ObjMain.getValue("ut_crpc_EnajenacionAcciones", this.PKComplemento, "Ganancia").ToString().Trim())
                    {
                        dict.Add("Ganancia", "@Ganancia");
                        Comando.Parameters.Add(ObjMain.createParameter("Ganancia", Convert.ToDecimal(string.IsNullOrEmpty(Ganancia.Text) ? "0" : Ganancia.Text), System.Data.OleDb.OleDbType.Currency, Comando));
                    }
                    if (Perdida.Text.Trim() != ObjMain.getValue("ut_crpc_EnajenacionAcciones", this.PKComplemento, "Perdida").ToString().Trim())
                    {
                        dict.Add("Perdida", "@Perdida");
                        Comando.Parameters.Add(ObjMain.createParameter("Perdida", Convert.ToDecimal(string.IsNullOrEmpty(Perdida.Text) ? "0" : Perdida.Text), System.Data.OleDb.OleDbType.Currency, Comando));
                    }

                    // When nothing changed, no command runs and nothing is committed; the finally
                    // block still disposes the open transaction.
                    if (dict.Count == 0)
                        return true;

                    var strDict = "";
                    foreach (KeyValuePair<string, string> pair in dict)
                    {
                        // Each entry adds its own leading comma, so the list fits directly after
                        // the timestamp assignment.
                        strDict += ", " + pair.Key + " = " + pair.Value;
                    }

                    Comando.CommandText = string.Format(updateSQL, strDict);

                }

                // Exactly one affected row is required; any other count is raised as an error so
                // the catch rolls the transaction back.
                if (!(Comando.ExecuteNonQuery() == 1))
                    throw new Exception("Error al guardar los datos del complemento.");

                if (PKComplemento <= 0)
                {
                    // Reads back the new row's Sys_PK by the GUID generated above, so the key is
                    // available to the caller and any later save updates instead of inserting.
                    PKComplemento = (long)ObjMain.getValue("ut_crpc_EnajenacionAcciones", this.GUIDComplemento, "Sys_PK");
                }
                ObjMain.Trans.Commit();
                return true;
            }
            catch (Exception x)
            {
                if (this.ObjMain.Trans != null)
                    this.ObjMain.Trans.Rollback();

                MessageBox.Show(this, x.Message, "FactuDesk", MessageBoxButtons.OK, MessageBoxIcon.Error);

                return false;
            }
            finally
            {
                Comando.Dispose();
                Comando = null;
                ObjMain.Trans.Dispose();
                ObjMain.Trans = null;
            }
        }

        private bool Validar()
        {
            // Only empty text is rejected; whitespace-only text passes here, and number format is
            // left to the Convert.ToDecimal calls in guardarDatos.
            if (string.IsNullOrEmpty(Ganancia.Text) || string.IsNullOrEmpty(Perdida.Text) || string.IsNullOrEmpty(ContratoIntermediacion.Text))
            {
                MessageBox.Show(this, "Debe capturar los valores de los campos obligatorios.", "FactuDesk", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
            else
                return true;
        }
    }
}
