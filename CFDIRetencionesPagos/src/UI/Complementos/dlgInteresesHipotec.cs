/*
 * Edits the one mortgage-interest row in ut_crpc_InteresesHipotec that belongs to a constancia.
 * The constructor loads any existing row into the controls through cargarDatos. Aceptar runs
 * Validar, then guardarDatos, then closes the form. guardarDatos inserts a row when PKComplemento
 * is 0 and otherwise updates only the changed columns, all inside a transaction it stores on the
 * shared ObjMain and clears before returning.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using System.Data.OleDb;

namespace CFDIRetencionesPagos.UI.Complementos
{
    public partial class dlgInteresesHipotec : Form
    {
        /// <summary>
        /// Zero means no stored row yet, so guardarDatos inserts; a successful insert then replaces
        /// it with the new row's Sys_PK.
        /// </summary>
        private long pkComplemento;
        public long PKComplemento
        {
            get { return this.pkComplemento; }
            private set { this.pkComplemento = value; }
        }

        /// <summary>
        /// Foreign key written to FK_Constancia_Complemento; with the default 0, cargarDatos runs
        /// no query and starts an empty complement.
        /// </summary>
        private long pkConstancia;
        public long PKConstancia
        {
            get { return this.pkConstancia; }
            private set { this.pkConstancia = value; }
        }

        /// <summary>
        /// Filled only by cargarDatos to feed the controls; guardarDatos reads the controls, not
        /// this object.
        /// </summary>
        private CFDIRetencionesPagos.BL.Complementos.Intereseshipotecarios complemento;
        public CFDIRetencionesPagos.BL.Complementos.Intereseshipotecarios Complemento
        {
            get { return this.complemento; }
            private set { this.complemento = value; }
        }

        private cMain objMain;
        public cMain ObjMain
        {
            get { return this.objMain; }
            private set { this.objMain = value; }
        }

        /// <summary>
        /// Taken from the loaded row or generated on insert; after an insert it is the key used to
        /// look up the new Sys_PK.
        /// </summary>
        private string guidComplemento;
        public string GUIDComplemento
        {
            get { return this.guidComplemento; }
            private set { this.guidComplemento = value; }
        }

        /// <summary>
        /// InitializeComponent and the ObjMain assignment must come before cargarDatos, which
        /// queries through ObjMain and writes into the controls.
        /// </summary>
        public dlgInteresesHipotec(cMain ObjMain, long PKConstancia = 0)
        {
            InitializeComponent();
            this.PKComplemento = 0;
            this.PKConstancia = PKConstancia;
            this.ObjMain = ObjMain;

            this.cargarDatos();
        }

        /// <summary>
        /// The designer wires this handler to all five numeric boxes; NumContrato has no filter.
        /// </summary>
        private void SaldoInsoluto_KeyPress(object sender, KeyPressEventArgs e) { this.ObjMain.soloDecimales(sender, e); }

        /// <summary>
        /// Close runs only when both steps succeed, so on any failure the dialog stays open with
        /// the user's entries.
        /// </summary>
        private void btnAceptar_Click(object sender, EventArgs e)
        {
            if (!this.Validar()) return;
            if (!this.guardarDatos()) return;

            this.Close();
        }

        #region Funciones generales
        public void cargarDatos()
        {
            try
            {
                if (this.PKConstancia > 0)
                {
                    string consulta = @"SELECT Sys_PK, Sys_GUID, CreditoDeInstFinanc, SaldoInsoluto, PropDeducDelCredit, MontTotIntNominalesDev, MontTotIntNominalesDevYPag, MontTotIntRealPagDeduc, NumContrato FROM ut_crpc_InteresesHipotec WHERE FK_Constancia_Complemento = " + this.PKConstancia + @";";
                    DataTable dt = this.ObjMain.getDataTable(consulta);
                    // If several rows match, only the first is used.
                    if (dt.Rows.Count >= 1)
                    {
                        this.Complemento = new BL.Complementos.Intereseshipotecarios();

                        this.PKComplemento = Convert.ToInt64(dt.Rows[0]["Sys_PK"]);
                        this.Complemento.GUID = dt.Rows[0]["Sys_GUID"].ToString();
                        this.GUIDComplemento = dt.Rows[0]["Sys_GUID"].ToString();
                        this.Complemento.CreditoDeInstFinanc = dt.Rows[0]["CreditoDeInstFinanc"].ToString();
                        this.Complemento.SaldoInsoluto = Convert.ToDecimal(dt.Rows[0]["SaldoInsoluto"]);
                        this.Complemento.MontTotIntNominalesDev = Convert.ToDecimal(dt.Rows[0]["MontTotIntNominalesDev"]);
                        this.Complemento.MontTotIntNominalesDevYPag = Convert.ToDecimal(dt.Rows[0]["MontTotIntNominalesDevYPag"]);
                        this.Complemento.MontTotIntRealPagDeduc = Convert.ToDecimal(dt.Rows[0]["MontTotIntRealPagDeduc"]);
                        this.Complemento.NumContrato = dt.Rows[0]["NumContrato"].ToString();
                        this.Complemento.PropDeducDelCredit = Convert.ToDecimal(dt.Rows[0]["PropDeducDelCredit"]);
                    }
                    // When no row matched, Complemento stays null on a first call, the boxes stay
                    // blank and PKComplemento stays 0, so saving inserts.
                    if (this.Complemento != null)
                    {
                        // The lower-case comparison accepts the "SI"/"NO" values that guardarDatos
                        // writes.
                        this.CreditoDeInstFinanc.Checked = this.Complemento.CreditoDeInstFinanc.ToLower() == "si";
                        this.SaldoInsoluto.Text = this.Complemento.SaldoInsoluto.ToString();
                        this.MontTotIntNominalesDev.Text = this.Complemento.MontTotIntNominalesDev.ToString();
                        this.MontTotIntNominalesDevYPag.Text = this.Complemento.MontTotIntNominalesDevYPag.ToString();
                        this.MontTotIntRealPagDeduc.Text = this.Complemento.MontTotIntRealPagDeduc.ToString();
                        this.NumContrato.Text = this.Complemento.NumContrato;
                        this.PropDeducDelCredit.Text = this.Complemento.PropDeducDelCredit.ToString();
                    }
                }
                else
                {
                    this.Complemento = new BL.Complementos.Intereseshipotecarios();
                }
            }
            catch (Exception ex)
            {
                // Load errors are shown, not rethrown, so the dialog still opens.
                MessageBox.Show(this, ex.Message, "FactuDesk", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private bool guardarDatos()
        {
            // Stored on ObjMain so the finally block can dispose it and reset the field to null on
            // every exit path.
            this.ObjMain.Trans = this.ObjMain.Conexion.BeginTransaction();

            OleDbCommand cmd = this.ObjMain.Conexion.CreateCommand();
            cmd.Transaction = this.ObjMain.Trans;

            cmd.CommandType = CommandType.Text;
            cmd.CommandTimeout = 360;

            // Produces a #-delimited timestamp literal that is spliced straight into the SQL text.
            string fecha = DateTime.Now.ToString("#yyyy/MM/dd HH:mm:ss#");
            try
            {
                if (this.PKComplemento == 0)
                {
                    // 32 upper-case hex characters with the dashes removed.
                    this.GUIDComplemento = Guid.NewGuid().ToString().ToUpper().Replace("-", "");

                    // {0} supplies the timestamp for three columns, {1} the constancia key and {2}
                    // the quoted GUID; user-entered values go through parameters.
                    string consulta = string.Format(@"INSERT INTO ut_crpc_InteresesHipotec (Sys_TimeStamp, Sys_GUID, Sys_DTCreated, Sys_DTExported, CreditoDeInstFinanc, SaldoInsoluto, PropDeducDelCredit, MontTotIntNominalesDev, MontTotIntNominalesDevYPag, MontTotIntRealPagDeduc, NumContrato, FK_Constancia_Complemento) VALUES ({0}, '{2}', {0}, {0}, @CreditoDeInstFinanc, @SaldoInsoluto, @PropDeducDelCredit, @MontTotIntNominalesDev, @MontTotIntNominalesDevYPag, @MontTotIntRealPagDeduc, @NumContrato, {1});", fecha, this.PKConstancia, this.GUIDComplemento);

                    cmd.CommandText = consulta;
                    // OleDb binds parameters by position, so they are added in the same order as
                    // their placeholders in VALUES.
                    cmd.Parameters.Add(this.ObjMain.createParameter("CreditoDeInstFinanc", this.CreditoDeInstFinanc.Checked ? "SI" : "NO", OleDbType.VarChar, cmd));
                    // A blank box is stored as 0.
                    cmd.Parameters.Add(this.ObjMain.createParameter("SaldoInsoluto", Convert.ToDecimal(string.IsNullOrEmpty(this.SaldoInsoluto.Text) ? "0" : this.SaldoInsoluto.Text), OleDbType.Currency, cmd));
                    cmd.Parameters.Add(this.ObjMain.createParameter("PropDeducDelCredit", Convert.ToDecimal(string.IsNullOrEmpty(this.PropDeducDelCredit.Text) ? "0" : this.PropDeducDelCredit.Text), OleDbType.Currency, cmd));
                    cmd.Parameters.Add(this.ObjMain.createParameter("MontTotIntNominalesDev", Convert.ToDecimal(string.IsNullOrEmpty(this.MontTotIntNominalesDev.Text) ? "0" : this.MontTotIntNominalesDev.Text), OleDbType.Currency, cmd));
                    cmd.Parameters.Add(this.ObjMain.createParameter("MontTotIntNominalesDevYPag", Convert.ToDecimal(string.IsNullOrEmpty(this.MontTotIntNominalesDevYPag.Text) ? "0" : this.MontTotIntNominalesDevYPag.Text), OleDbType.Currency, cmd));
                    cmd.Parameters.Add(this.ObjMain.createParameter("MontTotIntRealPagDeduc", Convert.ToDecimal(string.IsNullOrEmpty(this.MontTotIntRealPagDeduc.Text) ? "0" : this.MontTotIntRealPagDeduc.Text), OleDbType.Currency, cmd));
                    cmd.Parameters.Add(this.ObjMain.createParameter("NumContrato", this.NumContrato.Text, OleDbType.VarChar, cmd));
                }
                else
                {
                    // {0} is later replaced by the changed-column list, e.g. when only NumContrato
                    // changed the statement ends "Sys_TimeStamp = #...#, NumContrato =
                    // @NumContrato WHERE Sys_PK = 7;".
                    string sql = "UPDATE ut_crpc_InteresesHipotec SET Sys_TimeStamp = " + DateTime.Now.ToString("#yyyy/MM/dd HH:mm:ss#") + "{0} WHERE Sys_PK = " + PKComplemento + ";";
                    Dictionary<string, object> dict = new Dictionary<string, object>();

                    // Each control is compared as trimmed text with the stored value from
                    // getValue, and only differing fields are queued. Because the comparison is
                    // textual, the same number written differently, such as "1.5" and "1.50",
                    // still counts as a change.
                    if ((this.CreditoDeInstFinanc.Checked ? "SI" : "NO") != this.ObjMain.getValue("ut_crpc_InteresesHipotec", PKComplemento, "CreditoDeInstFinanc").ToString().Trim()) dict.Add("CreditoDeInstFinanc", this.CreditoDeInstFinanc.Checked ? "SI" : "NO");
                    if (this.SaldoInsoluto.Text.Trim() != this.ObjMain.getValue("ut_crpc_InteresesHipotec", PKComplemento, "SaldoInsoluto").ToString().Trim()) dict.Add("SaldoInsoluto", Convert.ToDecimal(this.SaldoInsoluto.Text));
                    if (this.PropDeducDelCredit.Text.Trim() != this.ObjMain.getValue("ut_crpc_InteresesHipotec", PKComplemento, "PropDeducDelCredit").ToString().Trim()) dict.Add("PropDeducDelCredit", Convert.ToDecimal(this.PropDeducDelCredit.Text));
                    // This is the only update field that maps blank to 0; the other converted
                    // boxes cannot be blank here because Validar requires them.
                    if (this.MontTotIntNominalesDev.Text.Trim() != this.ObjMain.getValue("ut_crpc_InteresesHipotec", PKComplemento, "MontTotIntNominalesDev").ToString().Trim()) dict.Add("MontTotIntNominalesDev", Convert.ToDecimal(string.IsNullOrEmpty(this.MontTotIntNominalesDev.Text) ? "0" : this.MontTotIntNominalesDev.Text));
                    if (this.MontTotIntNominalesDevYPag.Text.Trim() != this.ObjMain.getValue("ut_crpc_InteresesHipotec", PKComplemento, "MontTotIntNominalesDevYPag").ToString().Trim()) dict.Add("MontTotIntNominalesDevYPag", Convert.ToDecimal(this.MontTotIntNominalesDevYPag.Text));
                    if (this.MontTotIntRealPagDeduc.Text.Trim() != this.ObjMain.getValue("ut_crpc_InteresesHipotec", PKComplemento, "MontTotIntRealPagDeduc").ToString().Trim()) dict.Add("MontTotIntRealPagDeduc", Convert.ToDecimal(this.MontTotIntRealPagDeduc.Text));
                    if (this.NumContrato.Text.Trim() != this.ObjMain.getValue("ut_crpc_InteresesHipotec", PKComplemento, "NumContrato").ToString().Trim()) dict.Add("NumContrato", this.NumContrato.Text);

                    // With nothing changed, nothing is executed and the transaction is disposed
                    // uncommitted in finally; true still lets the dialog close.
                    if (dict.Count == 0) return true;

                    string campos = "";
                    foreach (KeyValuePair<string, object> item in dict)
                    {
                        campos += ", " + item.Key + " = @" + item.Key;
                        // Decimals are bound as Currency and everything else as VarChar.
                        // Dictionary order gives both the SET clause order and the parameter
                        // order, which keeps the positional binding aligned.
                        cmd.Parameters.Add(this.ObjMain.createParameter(item.Key, item.Value, item.Value is decimal ? OleDbType.Currency : OleDbType.VarChar, cmd));
                    }

                    cmd.CommandText = string.Format(sql, campos);
                }

                // Exactly one affected row counts as success; any other count goes to the catch
                // block and rolls back.
                if (cmd.ExecuteNonQuery() != 1) throw new Exception("Error al guardar los datos del complemento.");

                // Runs only after an insert, to recover the generated key through the GUID.
                if (this.PKComplemento <= 0) this.PKComplemento = this.ObjMain.getValue("ut_crpc_InteresesHipotec", this.GUIDComplemento, "Sys_PK");

                this.ObjMain.Trans.Commit();
                return true;
            }
            catch (Exception ex)
            {
                // The dialog stays open after a rollback because false is returned.
                if (this.ObjMain.Trans != null) this.ObjMain.Trans.Rollback();
                MessageBox.Show(this, ex.Message, "FactuDesk", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
            finally
            {
                cmd.Dispose();
                cmd = null;

                // Runs on every exit, including the early return for no changes, so ObjMain never
                // keeps a finished transaction.
                this.ObjMain.Trans.Dispose();
                this.ObjMain.Trans = null;
            }
        }

        /// <summary>
        /// Checks only for non-empty text, not numeric format. MontTotIntNominalesDev is not
        /// required and is saved as 0 when blank.
        /// </summary>
        private bool Validar()
        {
            if (string.IsNullOrEmpty(this.SaldoInsoluto.Text) || string.IsNullOrEmpty(this.PropDeducDelCredit.Text) || string.IsNullOrEmpty(this.MontTotIntNominalesDevYPag.Text) || string.IsNullOrEmpty(this.MontTotIntRealPagDeduc.Text) || string.IsNullOrEmpty(this.NumContrato.Text))
            {
                MessageBox.Show(this, "Debe capturar los valores de los campos obligatorios.", "FactuDesk", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
            return true;
        }
        #endregion
    }
}
