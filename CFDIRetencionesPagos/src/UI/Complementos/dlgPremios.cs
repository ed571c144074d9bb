/*
 * Edits the single Premios complement row linked to one constancia. The constructor binds the
 * state combo to the catalog and then calls cargarDatos, which loads any existing row into the
 * fields and into Complemento and sets PKComplemento. Aceptar runs Validar and then guardarDatos,
 * and the dialog closes only if both succeed. guardarDatos inserts when PKComplemento is 0 and
 * otherwise updates only the changed columns, inside a transaction it keeps on the shared
 * ObjMain.Trans.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.OleDb;
using System.Windows.Forms;
using CFDIRetencionesPagos.BL;

namespace CFDIRetencionesPagos.UI.Complementos
{
    public partial class dlgPremios : Form
    {

        /// <summary>
        /// Zero means no row exists yet, so guardarDatos inserts. After an insert it holds the new
        /// Sys_PK, so a later save updates that row.
        /// </summary>
        public long PKComplemento { get; private set; }

        /// <summary>
        /// When this is 0, cargarDatos runs no query and starts with an empty Complemento.
        /// </summary>
        public long PKConstancia { get; private set; }

        public  BL.Complementos.Premios Complemento { get; private set; }

        public cMain ObjMain { get; private set; }

        public string GUIDComplemento { get; private set; }

        public dlgPremios(cMain ObjMain, long PKConstancia = 0)
        {
            InitializeComponent();
            PKComplemento = 0;
            this.PKConstancia = PKConstancia;
            this.ObjMain = ObjMain;

            EntidadFederativa.DisplayMember = "Entidad";
            EntidadFederativa.ValueMember = "Clave";
            EntidadFederativa.DataSource = BL.Catalogos.EntidadesFederativas();

            cargarDatos();
        }

        private void dlgPremios_Load(object sender, EventArgs e)
        {

        }

         private void btnAceptar_Click(object sender, EventArgs e)
        {
            if (!Validar())
                return;
            if (!guardarDatos())
                return;
             Close();
        }

        public void cargarDatos()
        {
            try
            {
                if (PKConstancia > 0)
                {
                    string sql = "SELECT Sys_PK, Sys_GUID, EntidadFederativa, MontTotPago, MontTotPagoGrav, MontTotPagoExent " +
                        "FROM ut_crpc_Premios WHERE FK_Constancia_Complemento = " + PKConstancia + ";";
                    DataTable dt = ObjMain.getDataTable(sql);

                    if (dt.Rows.Count > 0)
                    {
                        Complemento = new BL.Complementos.Premios();
                        PKComplemento = Convert.ToInt64(dt.Rows[0]["Sys_PK"]);
                        Complemento.GUID = dt.Rows[0]["Sys_GUID"].ToString();
                        GUIDComplemento = dt.Rows[0]["Sys_GUID"].ToString();
                        // Values under 10 get a leading zero: a stored 9 becomes "09", while 14
                        // stays "14".
                        Complemento.EntidadFederativa = Convert.ToInt32(dt.Rows[0]["EntidadFederativa"].ToString()) < 10 ? "0" + dt.Rows[0]["EntidadFederativa"].ToString() : dt.Rows[0]["EntidadFederativa"].ToString();
                        Complemento.MontTotPago = Convert.ToDecimal(dt.Rows[0]["MontTotPago"]);
                        Complemento.MontTotPagoGrav = Convert.ToDecimal(dt.Rows[0]["MontTotPagoGrav"]);
                        Complemento.MontTotPagoExent = Convert.ToDecimal(dt.Rows[0]["MontTotPagoExent"]);
                    }
                    // Complemento stays null when no row matches a positive PKConstancia, and the
                    // fields are then left blank.
                    if (Complemento != null)
                    {
                        EntidadFederativa.SelectedValue = Complemento.EntidadFederativa;
                        MontTotPago.Text = Complemento.MontTotPago.ToString();
                        MontTotPagoGrav.Text = Complemento.MontTotPagoGrav.ToString();
                        MontTotPagoExent.Text = Complemento.MontTotPagoExent.ToString();
                    }
                }
                else
                {
                    Complemento = new BL.Complementos.Premios(); 
                }
            }
            catch (Exception ex)
            {
                // Load errors are only shown, so the dialog still opens with whatever was filled
                // in.
                MessageBox.Show(this, ex.Message, "FactuDesk", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private bool guardarDatos()
        {
            // The transaction is shared through ObjMain.Trans. The finally block disposes it and
            // resets it to null, so it exists only while this method runs.
            ObjMain.Trans = ObjMain.Conexion.BeginTransaction();
            OleDbCommand Comando = ObjMain.Conexion.CreateCommand();
            Comando.Transaction = ObjMain.Trans;
            Comando.CommandType = CommandType.Text;
            Comando.CommandTimeout = 360;

            // The timestamp is wrapped in # characters and pasted straight into the SQL text as a
            // date literal.
            string fecha = DateTime.Now.ToString("#yyyy/MM/dd HH:mm:ss#");

            try
            {
                if (PKComplemento == 0)
                {
                    GUIDComplemento = Guid.NewGuid().ToString().ToUpper().Replace("-", "");

                    // {0} fills all three date columns, {1} is the constancia key and {2} is the
                    // quoted GUID. The user-entered values go in as @ parameters.
                    string insert = string.Format("INSERT INTO ut_crpc_Premios (Sys_TimeStamp, Sys_GUID, Sys_DTCreated, Sys_DTExported, " +
                                "EntidadFederativa, MontTotPago, MontTotPagoGrav, MontTotPagoExent, FK_Constancia_Complemento) " +
                                "VALUES ({0}, '{2}', {0}, {0}, @EntidadFederativa, @MontTotPago, @MontTotPagoGrav, @MontTotPagoExent, {1});",
                                fecha, PKConstancia, GUIDComplemento);

                    Comando.CommandText = insert;

                    // OleDb binds parameters by position, so they are added in the same order as
                    // the @ placeholders in the VALUES list.
                    Comando.Parameters.Add(ObjMain.createParameter("EntidadFederativa", EntidadFederativa.SelectedValue.ToString(), OleDbType.VarChar, Comando));
                    // Empty text is stored as 0. Convert.ToDecimal throws on text it cannot parse,
                    // and the catch below turns that into a rollback.
                    Comando.Parameters.Add(ObjMain.createParameter("MontTotPago", Convert.ToDecimal(string.IsNullOrEmpty(MontTotPago.Text) ? "0" : MontTotPago.Text), OleDbType.Currency, Comando));
                    Comando.Parameters.Add(ObjMain.createParameter("MontTotPagoGrav", Convert.ToDecimal(string.IsNullOrEmpty(MontTotPagoGrav.Text) ? "0" : MontTotPagoGrav.Text), OleDbType.Currency, Comando));
                    Comando.Parameters.Add(ObjMain.createParameter("MontTotPagoExent", Convert.ToDecimal(string.IsNullOrEmpty(MontTotPagoExent.Text) ? "0" : MontTotPagoExent.Text), OleDbType.Currency, Comando));
                }
                else
                {
                    // {0} is later replaced by the ", column = @column" list, so Sys_TimeStamp is
                    // always set first.
                    string update = "UPDATE ut_crpc_Premios SET Sys_TimeStamp = " + DateTime.Now.ToString("#yyyy/MM/dd HH:mm:ss#") + "{0} WHERE Sys_PK = " + this.PKComplemento + ";";
                    
                    Dictionary<string, string> UpdateRegs = new Dictionary<string, string>();

                    // Each field is compared as trimmed text against the stored value's string
                    // form, and only columns whose text differs are written.
                    if (EntidadFederativa.SelectedValue.ToString().Trim() != ObjMain.getValue("ut_crpc_Premios", this.PKComplemento, "EntidadFederativa").ToString().Trim())
                        UpdateRegs.Add("EntidadFederativa", EntidadFederativa.SelectedValue.ToString());
                    if (MontTotPago.Text.Trim() != ObjMain.getValue("ut_crpc_Premios", this.PKComplemento, "MontTotPago").ToString().Trim())
                        UpdateRegs.Add("MontTotPago", MontTotPago.Text);
                    if (MontTotPagoGrav.Text.Trim() != ObjMain.getValue("ut_crpc_Premios", this.PKComplemento, "MontTotPagoGrav").ToString().Trim())
                        UpdateRegs.Add("MontTotPagoGrav", MontTotPagoGrav.Text);
                    if (MontTotPagoExent.Text.Trim() != ObjMain.getValue("ut_crpc_Premios", this.PKComplemento, "MontTotPagoExent").ToString().Trim())
                        UpdateRegs.Add("MontTotPagoExent", MontTotPagoExent.Text);

                    // With no changed columns, no command runs and the method still returns true,
                    // so the dialog closes.
                    if (UpdateRegs.Count == 0)
                        return true;

                    string regsToUpdate = "";
                    // Each SET fragment and its parameter are added in the same pass, which keeps
                    // their positions aligned for OleDb.
                    foreach (KeyValuePair<string, string> Reg in UpdateRegs)
                    {
                        regsToUpdate += ", " + Reg.Key + " = @" + Reg.Key;
                        if (Reg.Key == "EntidadFederativa")
                            Comando.Parameters.Add(ObjMain.createParameter(Reg.Key, Reg.Value, OleDbType.VarChar, Comando));
                        else
                            Comando.Parameters.Add(ObjMain.createParameter(Reg.Key, Convert.ToDecimal(string.IsNullOrEmpty(Reg.Value) ? "0" : Reg.Value), OleDbType.Currency, Comando));
                    }

                    Comando.CommandText = string.Format(update, regsToUpdate);
                }

                // Anything other than exactly one affected row counts as a failure and is rolled
                // back.
                if (Comando.ExecuteNonQuery() != 1)
                    throw new Exception("Error al guardar los datos del complemento.");

                // This lookup runs inside the still-open transaction, before the commit.
                if (PKComplemento <= 0)
                    PKComplemento = ObjMain.getValue("ut_crpc_Premios", this.GUIDComplemento, "Sys_PK");

                ObjMain.Trans.Commit();
                return true;
            }

            catch (Exception ex)
            {
                if (ObjMain.Trans != null)
                     ObjMain.Trans.Rollback();
                MessageBox.Show(this, ex.Message, "FactuDesk", MessageBoxButtons.OK, MessageBoxIcon.Error);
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
        
        /// <summary>
        /// Only checks that the three amount boxes are not empty. Whether the text is numeric is
        /// left to the key filter and to Convert.ToDecimal.
        /// </summary>
        private bool Validar()
         {
             if (string.IsNullOrEmpty(MontTotPago.Text) || string.IsNullOrEmpty(MontTotPagoGrav.Text) ||
                 string.IsNullOrEmpty(MontTotPagoExent.Text))
             {
                 MessageBox.Show(this, "Debe capturar los valores de los campos obligatorios.", "FactuDesk", MessageBoxButtons.OK, MessageBoxIcon.Error);
                 return false;
             }
            else
                return true;
         }

        /// <summary>
        /// The designer wires all three amount boxes to this handler, and ObjMain.soloDecimales
        /// decides which keys are accepted.
        /// </summary>
        private void MontTotPago_KeyPress(object sender, KeyPressEventArgs e)
        {
            ObjMain.soloDecimales(sender, e);
        }
    }
}
