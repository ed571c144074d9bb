/*
 * Captures the dividend complement fields for one constancia and stores them as a single row in
 * ut_crpc_Dividendos. The constructor fills both combo boxes from catalog lists and, when given a
 * positive constancia key, loads the existing row into a Dividendos object and into the controls.
 * Accept runs Validar, then guardarDatos, and closes the dialog only when both succeed.
 * guardarDatos inserts a new row while PKComplemento is still zero; otherwise it updates only the
 * columns whose text differs from the stored value. Both paths run inside a transaction kept on
 * the shared cMain object.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.OleDb;
using System.Windows.Forms;

namespace CFDIRetencionesPagos.UI.Complementos
{
    public partial class dlgDividendos : Form
    {
        #region VARIABLES GLOBALES
        /// <summary>
        /// Key of the saved row. Zero means no row exists yet, which makes guardarDatos insert
        /// rather than update.
        /// </summary>
        private long _PKComplemento;
        public long PKComplemento
        {
            get { return _PKComplemento; }
            private set { _PKComplemento = value; }
        }

        /// <summary>
        /// Key of the owning constancia. It is written into FK_Constancia_Complemento on insert and
        /// used by cargarDatos to find the existing row.
        /// </summary>
        private long _PKConstancia;
        public long PKConstancia
        {
            get { return _PKConstancia; }
            private set { _PKConstancia = value; }
        }

        /// <summary>
        /// Filled by cargarDatos. It stays null when the dialog is built with no constancia or when
        /// no row matches; guardarDatos reads the controls, not this object.
        /// </summary>
        private CFDIRetencionesPagos.BL.Complementos.Dividendos _Complemento;
        public CFDIRetencionesPagos.BL.Complementos.Dividendos Complemento
        {
            get { return _Complemento; }
            private set { _Complemento = value; }
        }

        /// <summary>
        /// Shared application object that supplies the connection, the transaction slot and helpers
        /// for queries, parameters, lookups and keystroke filtering.
        /// </summary>
        private cMain _ObjMain;
        public cMain ObjMain
        {
            get { return _ObjMain; }
            private set { _ObjMain = value; }
        }

        /// <summary>
        /// Value of Sys_GUID. A new one is generated on insert as 32 upper-case hex digits without
        /// hyphens, and is then used to look up the new row's key.
        /// </summary>
        private string _GUIDComplemento;
        public string GUIDComplemento
        {
            get { return _GUIDComplemento; }
            private set { _GUIDComplemento = value; }
        }
        #endregion

        /// <summary>
        /// The data sources are assigned before cargarDatos runs, so the stored keys it writes to
        /// SelectedValue can be matched against bound items. With the default of 0, no load happens
        /// and the dialog starts empty.
        /// </summary>
        public dlgDividendos(cMain ObjMain, Int64 PKConstancia = 0)
        {
            InitializeComponent();
            this.PKComplemento = 0;
            this.PKConstancia = PKConstancia;
            this.ObjMain = ObjMain;
            CveTipDivOUtil.DataSource = BL.Catalogos.TipoDividendoUtilidadDistribuida();
            TipoSocDistrDiv.DataSource = BL.Catalogos.TipoSociedades();
            if (PKConstancia > 0) this.cargarDatos();
        }

        private void dlgDividendos_Load(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Handler shared by all seven amount text boxes; keystroke filtering is delegated to
        /// cMain.soloDecimales.
        /// </summary>
        private void MontISRAcredRetMexico_KeyPress(object sender, KeyPressEventArgs e)
        {
            this.ObjMain.soloDecimales(sender, e);
        }

        /// <summary>
        /// The dialog closes only after validation and saving both succeed, so a failure leaves it
        /// open with the user's input intact.
        /// </summary>
        private void aceptar_Click(object sender, EventArgs e)
        {
            if (!this.Validar()) return;
            if (!this.guardarDatos()) return;
            this.Close();
        }

        #region Metodos
        /// <summary>
        /// Only the first matching row is read. If a stored amount is DBNull, Convert.ToDecimal
        /// throws; the exception reaches the catch, which shows its message, and the controls are
        /// not filled.
        /// </summary>
        public void cargarDatos()
        {
            try
            {
                if (this.PKConstancia > 0)
                {
                    String sQry = "SELECT Sys_PK, Sys_GUID, CveTipDivOUtil, MontISRAcredRetMexico, MontISRAcredRetExtranjero, MontRetExtDivExt, TipoSocDistrDiv, MontISRAcredNal, MontDivAcumNal, MontDivAcumExt, ProporcionRem, CadenaOriginal FROM ut_crpc_Dividendos WHERE FK_Constancia_Complemento = " + this.PKConstancia + ";";
                    DataTable tbDividendos = this.ObjMain.getDataTable(sQry);

                    if (tbDividendos.Rows.Count >= 1)
                    {
                        this.Complemento = new BL.Complementos.Dividendos();
                        this.PKComplemento = Convert.ToInt64(tbDividendos.Rows[0]["Sys_PK"]);
                        this.Complemento.GUID = tbDividendos.Rows[0]["Sys_GUID"].ToString();
                        this.GUIDComplemento = tbDividendos.Rows[0]["Sys_GUID"].ToString();

                        this.Complemento.DividOUtil.CveTipDivOUtil = tbDividendos.Rows[0]["CveTipDivOUtil"].ToString();
                        this.Complemento.DividOUtil.MontISRAcredRetMexico = Convert.ToDecimal(tbDividendos.Rows[0]["MontISRAcredRetMexico"]);
                        this.Complemento.DividOUtil.MontISRAcredRetExtranjero = Convert.ToDecimal(tbDividendos.Rows[0]["MontISRAcredRetExtranjero"]);
                        this.Complemento.DividOUtil.MontRetExtDivExt = Convert.ToDecimal(tbDividendos.Rows[0]["MontRetExtDivExt"]);
                        this.Complemento.DividOUtil.TipoSocDistrDiv = tbDividendos.Rows[0]["TipoSocDistrDiv"].ToString();
                        this.Complemento.DividOUtil.MontISRAcredNal = Convert.ToDecimal(tbDividendos.Rows[0]["MontISRAcredNal"]);
                        this.Complemento.DividOUtil.MontDivAcumNal = Convert.ToDecimal(tbDividendos.Rows[0]["MontDivAcumNal"]);
                        this.Complemento.DividOUtil.MontDivAcumExt = Convert.ToDecimal(tbDividendos.Rows[0]["MontDivAcumExt"]);
                        this.Complemento.Remanente.ProporcionRem = Convert.ToDecimal(tbDividendos.Rows[0]["ProporcionRem"]);
                    }

                    // Controls are filled only when a Complemento exists, which here means a row
                    // was just read.
                    if (this.Complemento != null)
                    {
                        // This matches against ValueMember "Clave" of the bound catalog, while the
                        // second combo matches on "Tipo".
                        this.CveTipDivOUtil.SelectedValue = this.Complemento.DividOUtil.CveTipDivOUtil;
                        // The decimal is formatted with the current culture, the same culture
                        // Convert.ToDecimal uses when guardarDatos parses the text back.
                        this.MontISRAcredRetMexico.Text = this.Complemento.DividOUtil.MontISRAcredRetMexico.ToString();
                        this.MontISRAcredRetExtranjero.Text = this.Complemento.DividOUtil.MontISRAcredRetExtranjero.ToString();
                        this.MontRetExtDivExt.Text = this.Complemento.DividOUtil.MontRetExtDivExt.ToString();
                        this.TipoSocDistrDiv.SelectedValue = this.Complemento.DividOUtil.TipoSocDistrDiv;
                        this.MontISRAcredNal.Text = this.Complemento.DividOUtil.MontISRAcredNal.ToString();
                        this.MontDivAcumNal.Text = this.Complemento.DividOUtil.MontDivAcumNal.ToString();
                        this.MontDivAcumExt.Text = this.Complemento.DividOUtil.MontDivAcumExt.ToString();
                        this.ProporcionRem.Text = this.Complemento.Remanente.ProporcionRem.ToString();
                    }
                }
                else
                {
                    // Reached only when cargarDatos is called directly without a constancia; the
                    // constructor never takes this branch.
                    this.Complemento = new BL.Complementos.Dividendos();
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(this, ex.Message, "FactuDesk", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Returns true after a commit, or when an update finds nothing changed. Returns false
        /// after a rollback, once the error has been shown.
        /// </summary>
        private Boolean guardarDatos()
        {
            // The transaction lives in ObjMain.Trans, and the finally block disposes it and sets
            // it to null on every exit path.
            this.ObjMain.Trans = this.ObjMain.Conexion.BeginTransaction();
            OleDbCommand dbCmd = this.ObjMain.Conexion.CreateCommand();
            dbCmd.Transaction = this.ObjMain.Trans;
            dbCmd.CommandType = CommandType.Text;
            dbCmd.CommandTimeout = 360;
            // The # delimiters make the current time a date literal that is placed directly into
            // the SQL text.
            String sSQL, sFecHoy = DateTime.Now.ToString("#yyyy/MM/dd HH:mm:ss#");

            try
            {
                if (this.PKComplemento == 0)
                {
                    this.GUIDComplemento = System.Guid.NewGuid().ToString().ToUpper().Replace("-", "");
                    // Placeholders: {0} is the timestamp, used for both Sys_TimeStamp and
                    // Sys_DTCreated; {1} is the constancia key; {2} is the quoted GUID. The @
                    // names are filled by parameters.
                    sSQL = String.Format("INSERT INTO ut_crpc_Dividendos (Sys_TimeStamp, Sys_GUID, Sys_DTCreated, CveTipDivOUtil, MontISRAcredRetMexico, MontISRAcredRetExtranjero, MontRetExtDivExt, TipoSocDistrDiv, MontISRAcredNal, MontDivAcumNal, MontDivAcumExt, ProporcionRem, FK_Constancia_Complemento) " +
                        "VALUES ({0}, '{2}', {0}, @CveTipDivOUtil, @MontISRAcredRetMexico, @MontISRAcredRetExtranjero, @MontRetExtDivExt, @TipoSocDistrDiv, @MontISRAcredNal, @MontDivAcumNal, @MontDivAcumExt, @ProporcionRem, {1});", sFecHoy, this.PKConstancia, this.GUIDComplemento);

                    dbCmd.CommandText = sSQL;
                    // OLE DB binds text-command parameters by position, not by name, so these Add
                    // calls must follow the order of the @ markers in VALUES.
                    dbCmd.Parameters.Add(this.ObjMain.createParameter("CveTipDivOUtil", this.CveTipDivOUtil.SelectedValue.ToString(), OleDbType.VarChar, dbCmd));
                    // An empty box is stored as 0. Text that cannot be parsed throws
                    // FormatException, which leads to a rollback and an error message.
                    dbCmd.Parameters.Add(this.ObjMain.createParameter("MontISRAcredRetMexico", Convert.ToDecimal(String.IsNullOrEmpty(this.MontISRAcredRetMexico.Text) ? "0" : this.MontISRAcredRetMexico.Text), OleDbType.Currency, dbCmd));
                    dbCmd.Parameters.Add(this.ObjMain.createParameter("MontISRAcredRetExtranjero", Convert.ToDecimal(String.IsNullOrEmpty(this.MontISRAcredRetExtranjero.Text) ? "0" : this.MontISRAcredRetExtranjero.Text), OleDbType.Currency, dbCmd));
                    dbCmd.Parameters.Add(this.ObjMain.createParameter("MontRetExtDivExt", Convert.ToDecimal(String.IsNullOrEmpty(this.MontRetExtDivExt.Text) ? "0" : this.MontRetExtDivExt.Text), OleDbType.Currency, dbCmd));
                    dbCmd.Parameters.Add(this.ObjMain.createParameter("TipoSocDistrDiv", this.TipoSocDistrDiv.SelectedValue.ToString(), OleDbType.VarChar, dbCmd));
                    dbCmd.Parameters.Add(this.ObjMain.createParameter("MontISRAcredNal", Convert.ToDecimal(String.IsNullOrEmpty(this.MontISRAcredNal.Text) ? "0" : this.MontISRAcredNal.Text), OleDbType.Currency, dbCmd));
                    dbCmd.Parameters.Add(this.ObjMain.createParameter("MontDivAcumNal", Convert.ToDecimal(String.IsNullOrEmpty(this.MontDivAcumNal.Text) ? "0" : this.MontDivAcumNal.Text), OleDbType.Currency, dbCmd));
                    dbCmd.Parameters.Add(this.ObjMain.createParameter("MontDivAcumExt", Convert.ToDecimal(String.IsNullOrEmpty(this.MontDivAcumExt.Text) ? "0" : this.MontDivAcumExt.Text), OleDbType.VarChar, dbCmd));
                    dbCmd.Parameters.Add(this.ObjMain.createParameter("ProporcionRem", Convert.ToDecimal(String.IsNullOrEmpty(this.ProporcionRem.Text) ? "0" : this.ProporcionRem.Text), OleDbType.VarChar, dbCmd));
                }
                else
                {
                    // The {0} after the timestamp receives the changed columns. For example, two
                    // changes give "SET Sys_TimeStamp = #…#, MontISRAcredNal = @MontISRAcredNal,
                    // ProporcionRem = @ProporcionRem WHERE Sys_PK = …".
                    String sUpdate = "UPDATE ut_crpc_Dividendos SET Sys_TimeStamp = " + DateTime.Now.ToString("#yyyy/MM/dd HH:mm:ss#") + "{0} WHERE Sys_PK = " + this.PKComplemento + ";";
                    Dictionary<String, String> sCamVal = new Dictionary<String, String>();

                    // Each control is compared as trimmed text with the stored value from
                    // getValue. A value that is numerically equal but written differently still
                    // counts as changed.
                    if (this.CveTipDivOUtil.SelectedValue.ToString().Trim() != this.ObjMain.getValue("ut_crpc_Dividendos", this.PKComplemento, "CveTipDivOUtil").ToString().Trim()) sCamVal.Add("CveTipDivOUtil", this.CveTipDivOUtil.SelectedValue.ToString().Trim());
                    if (this.MontISRAcredRetMexico.Text.Trim() != this.ObjMain.getValue("ut_crpc_Dividendos", this.PKComplemento, "MontISRAcredRetMexico").ToString().Trim()) sCamVal.Add("MontISRAcredRetMexico", this.MontISRAcredRetMexico.Text);
                    if (this.MontISRAcredRetExtranjero.Text.Trim() != this.ObjMain.getValue("ut_crpc_Dividendos", this.PKComplemento, "MontISRAcredRetExtranjero").ToString().Trim()) sCamVal.Add("MontISRAcredRetExtranjero", this.MontISRAcredRetExtranjero.Text);
                    if (this.MontRetExtDivExt.Text.Trim() != this.ObjMain.getValue("ut_crpc_Dividendos", this.PKComplemento, "MontRetExtDivExt").ToString().Trim()) sCamVal.Add("MontRetExtDivExt", this.MontRetExtDivExt.Text);
                    if (this.TipoSocDistrDiv.SelectedValue.ToString() != this.ObjMain.getValue("ut_crpc_Dividendos", this.PKComplemento, "TipoSocDistrDiv").ToString()) sCamVal.Add("TipoSocDistrDiv", this.TipoSocDistrDiv.Text);
                    if (this.MontISRAcredNal.Text.Trim() != this.ObjMain.getValue("ut_crpc_Dividendos", this.PKComplemento, "MontISRAcredNal").ToString().Trim()) sCamVal.Add("MontISRAcredNal", this.MontISRAcredNal.Text);
                    if (this.MontDivAcumNal.Text.Trim() != this.ObjMain.getValue("ut_crpc_Dividendos", this.PKComplemento, "MontDivAcumNal").ToString().Trim()) sCamVal.Add("MontDivAcumNal", this.MontDivAcumNal.Text);
                    if (this.MontDivAcumExt.Text.Trim() != this.ObjMain.getValue("ut_crpc_Dividendos", this.PKComplemento, "MontDivAcumExt").ToString().Trim()) sCamVal.Add("MontDivAcumExt", this.MontDivAcumExt.Text);
                    if (this.ProporcionRem.Text.Trim() != this.ObjMain.getValue("ut_crpc_Dividendos", this.PKComplemento, "ProporcionRem").ToString().Trim()) sCamVal.Add("ProporcionRem", this.ProporcionRem.Text);

                    // Nothing differs: the method returns without executing a statement, and the
                    // finally block still disposes the open transaction.
                    if (sCamVal.Count == 0) return true;

                    String sCampos = "";
                    // The placeholders and their parameters are added in the same loop, so the
                    // positional binding order always matches the SET list.
                    foreach (KeyValuePair<String, String> Cam in sCamVal)
                    {
                        sCampos += ", " + Cam.Key + " = @" + Cam.Key;
                        dbCmd.Parameters.Add(this.ObjMain.createParameter(Cam.Key, Cam.Value, OleDbType.VarChar, dbCmd));
                    }

                    dbCmd.CommandText = String.Format(sUpdate, sCampos);
                }

                // Exactly one row must be affected. Zero rows, for example when the key no longer
                // exists, throws and rolls back.
                if (dbCmd.ExecuteNonQuery() != 1) throw new Exception("Error al guardar los datos del complemento.");
                // After an insert, the new row's key is found by its GUID before the commit, so
                // later saves from this dialog become updates.
                if (this.PKComplemento <= 0) this.PKComplemento = this.ObjMain.getValue("ut_crpc_Dividendos", this.GUIDComplemento, "Sys_PK");

                this.ObjMain.Trans.Commit();
                return true;
            }
            catch (Exception ex)
            {
                // The rollback is skipped when BeginTransaction itself did not produce a
                // transaction.
                if (this.ObjMain.Trans != null) this.ObjMain.Trans.Rollback();
                MessageBox.Show(this, ex.Message, "FactuDesk", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
            finally
            {
                dbCmd.Dispose();
                dbCmd = null;
                this.ObjMain.Trans.Dispose();
                this.ObjMain.Trans = null;
            }
        }

        /// <summary>
        /// Only the two combo selections and the two withheld amounts are required. The other
        /// amount boxes may stay empty and are saved as 0 on insert.
        /// </summary>
        private Boolean Validar()
        {
            // SelectedValue is null when nothing is selected; Convert.ToString turns it into an
            // empty string, so the message is shown.
            if (String.IsNullOrEmpty(Convert.ToString(this.CveTipDivOUtil.SelectedValue)) ||
                String.IsNullOrEmpty(this.MontISRAcredRetMexico.Text) || String.IsNullOrEmpty(MontISRAcredRetExtranjero.Text) ||
                String.IsNullOrEmpty(Convert.ToString(this.TipoSocDistrDiv.SelectedValue)))
            {
                MessageBox.Show(this, "Debe capturar los valores de los campos obligatorios.", "FactuDesk", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
            else return true;
        }
        #endregion
    }
}
