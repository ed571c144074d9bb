/*
 * Edits the retirement-plans complement row of one constancia in table ut_crpc_PlanesRetiro. The
 * constructor calls cargarDatos, which reads the row linked to PKConstancia and copies it into the
 * checkboxes and amount boxes. Aceptar runs Validar, then guardarDatos, and closes the dialog only
 * if both succeed. guardarDatos inserts a new row while PKComplemento is 0 and otherwise updates
 * only the columns whose stored value differs from the controls. All of this runs inside a
 * transaction kept in ObjMain.Trans.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using CFDIRetencionesPagos.BL.Complementos;
using System.Data.OleDb;
using RetencionesTimbrado;

namespace CFDIRetencionesPagos.UI.Complementos
{
    public partial class dlgPlanesRetiro : Form
    {
        /// <summary>
        /// Sys_PK of the row being edited, and 0 while no row exists. guardarDatos uses this value
        /// to choose between insert and update. It is set from the loaded row, or read back by GUID
        /// after an insert.
        /// </summary>
        public long PKComplemento
        {
            get;
            private set;
        }

        /// <summary>
        /// Key of the parent constancia. It selects the row in cargarDatos and is written into
        /// FK_Constancia_Complemento on insert. With the default 0 nothing is loaded.
        /// </summary>
        public long PKConstancia
        {
            get;
            private set;
        }

        /// <summary>
        /// Filled only when cargarDatos finds a row, or set to an empty instance when PKConstancia
        /// is 0. It stays null when PKConstancia &gt; 0 but no row matches. guardarDatos reads the
        /// controls, not this object.
        /// </summary>
        public Planesderetiro Complemento
        {
            get;
            private set;
        }

        /// <summary>
        /// Supplies the connection, the shared transaction slot, the query helpers and the
        /// keystroke filter used by every method here.
        /// </summary>
        public cMain ObjMain
        {
            get;
            private set;
        }

        /// <summary>
        /// Sys_GUID of the row. It is loaded from the database, or generated on insert and then
        /// used to look up the new Sys_PK.
        /// </summary>
        public string GUIDComplemento
        {
            get;
            private set;
        }

        /// <summary>
        /// InitializeComponent and the ObjMain assignment must come before cargarDatos, because
        /// loading writes into the controls and queries through ObjMain.
        /// </summary>
        public dlgPlanesRetiro(cMain ObjMain, long PKConstancia = 0)
        {
            InitializeComponent();
            this.PKComplemento = 0;
            this.PKConstancia = PKConstancia;
            this.ObjMain = ObjMain;
            this.cargarDatos();
        }

        /// <summary>
        /// Every amount textbox in the designer wires its KeyPress to this one handler, so all six
        /// share the same keystroke filter.
        /// </summary>
        private void MontTotAportAnioInmAnterior_KeyPress(System.Object sender, System.Windows.Forms.KeyPressEventArgs e)
        {
            ObjMain.soloDecimales(sender, e);
        }


        /// <summary>
        /// On a failed check or save the dialog stays open with the user's input intact. Each of
        /// the two methods shows its own error message.
        /// </summary>
        private void btnAceptar_Click(System.Object sender, System.EventArgs e)
        {
            if (this.Validar() == false)
            {
                return;
            }
            if (this.guardarDatos() == false)
            {
                return;
            }
            this.Close();
        }

        /// <summary>
        /// Only the first returned row is used. Any exception, for example Convert.ToDecimal on a
        /// NULL amount column, is caught and shown, so the form still opens with whatever fields
        /// were filled before the failure.
        /// </summary>
        public void cargarDatos()
        {
            try
            {
                //Cargar los datos del complemento si existen.
                if (this.PKConstancia > 0)
                {
                    //Este complemento es obligatorio.
                    string sql = "SELECT Sys_PK, Sys_GUID, SistemaFinanc, MontTotAportAnioInmAnterior, MontIntRealesDevengAniooInmAnt, " +
                                 "HuboRetirosAnioInmAntPer, MontTotRetiradoAnioInmAntPer, MontTotExentRetiradoAnioInmAnt, " +
                                 "MontTotExedenteAnioInmAnt, HuboRetirosAnioInmAnt, MontTotRetiradoAnioInmAnt " +
                                 "FROM ut_crpc_PlanesRetiro WHERE FK_Constancia_Complemento = " + PKConstancia + ";";

                    var dtComplemento = ObjMain.getDataTable(sql);
                    if (dtComplemento.Rows.Count > 0)
                    {
                        this.Complemento = new Planesderetiro();

                        this.PKComplemento = Convert.ToInt64(dtComplemento.Rows[0]["Sys_PK"]);
                        this.Complemento.GUID = dtComplemento.Rows[0]["Sys_GUID"].ToString();
                        this.GUIDComplemento = dtComplemento.Rows[0]["Sys_GUID"].ToString();

                        this.Complemento.SistemaFinanc = dtComplemento.Rows[0]["SistemaFinanc"].ToString();
                        this.Complemento.MontTotAportAnioInmAnterior = Convert.ToDecimal(dtComplemento.Rows[0]["MontTotAportAnioInmAnterior"]);
                        this.Complemento.MontIntRealesDevengAniooInmAnt = Convert.ToDecimal(dtComplemento.Rows[0]["MontIntRealesDevengAniooInmAnt"]);
                        this.Complemento.HuboRetirosAnioInmAntPer = dtComplemento.Rows[0]["HuboRetirosAnioInmAntPer"].ToString();
                        this.Complemento.MontTotRetiradoAnioInmAntPer = Convert.ToDecimal(dtComplemento.Rows[0]["MontTotRetiradoAnioInmAntPer"]);
                        this.Complemento.MontTotExentRetiradoAnioInmAnt = Convert.ToDecimal(dtComplemento.Rows[0]["MontTotExentRetiradoAnioInmAnt"]);
                        this.Complemento.MontTotExedenteAnioInmAnt = Convert.ToDecimal(dtComplemento.Rows[0]["MontTotExedenteAnioInmAnt"]);
                        this.Complemento.HuboRetirosAnioInmAnt = dtComplemento.Rows[0]["HuboRetirosAnioInmAnt"].ToString();
                        this.Complemento.MontTotRetiradoAnioInmAnt = Convert.ToDecimal(dtComplemento.Rows[0]["MontTotRetiradoAnioInmAnt"]);
                    }

                    // Skipped when no row matched, which leaves the designer defaults in place and
                    // PKComplemento at 0, so the next save inserts.
                    if (this.Complemento != null)
                    {
                        // Flags are stored as text, and the comparison ignores case: "SI" or "Si"
                        // checks the box, while any other value such as "NO" leaves it unchecked.
                        this.SistemaFinanc.Checked = this.Complemento.SistemaFinanc.ToLower() == "si";
                        this.MontTotAportAnioInmAnterior.Text = this.Complemento.MontTotAportAnioInmAnterior.ToString();
                        this.MontIntRealesDevengAniooInmAnt.Text = this.Complemento.MontIntRealesDevengAniooInmAnt.ToString();
                        this.HuboRetirosAnioInmAntPer.Checked = this.Complemento.HuboRetirosAnioInmAntPer.ToLower() == "si";
                        this.MontTotRetiradoAnioInmAntPer.Text = this.Complemento.MontTotRetiradoAnioInmAntPer.ToString();
                        this.MontTotExentRetiradoAnioInmAnt.Text = this.Complemento.MontTotExentRetiradoAnioInmAnt.ToString();
                        this.MontTotExedenteAnioInmAnt.Text = this.Complemento.MontTotExedenteAnioInmAnt.ToString();
                        this.HuboRetirosAnioInmAnt.Checked = this.Complemento.HuboRetirosAnioInmAnt.ToLower() == "si";
                        this.MontTotRetiradoAnioInmAnt.Text = this.Complemento.MontTotRetiradoAnioInmAnt.ToString();
                    }
                }
                else
                {
                    // Without a constancia there is nothing to look up. A save from this state
                    // inserts with FK_Constancia_Complemento = 0.
                    this.Complemento = new Planesderetiro();
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(this, ex.Message, "FactuDesk", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Returns true after a commit, or when an update finds nothing changed. Returns false
        /// after a rollback and an error message.
        /// </summary>
        private bool guardarDatos()
        {
            // The transaction is stored on ObjMain rather than in a local, and the finally block
            // disposes it and resets ObjMain.Trans to null.
            ObjMain.Trans = ObjMain.Conexion.BeginTransaction();
            OleDbCommand cmd = ObjMain.Conexion.CreateCommand();
            cmd.Transaction = ObjMain.Trans;
            cmd.CommandType = CommandType.Text;
            cmd.CommandTimeout = 360;

            // The timestamp is built as a #-delimited date literal and spliced into the SQL text,
            // not passed as a parameter.
            var DtTimeCreacion = DateTime.Now.ToString("#yyyy/MM/dd HH:mm:ss#");

            try
            {
                if (this.PKComplemento == 0)
                {
                    // Gives 32 uppercase hex characters with no dashes. The same string goes into
                    // Sys_GUID and is later used to find the inserted row.
                    this.GUIDComplemento = Guid.NewGuid().ToString().ToUpper().Replace("-", "");

                    // Placeholder {0} fills Sys_TimeStamp, Sys_DTCreated and Sys_DTExported with
                    // the same literal. {1} is the constancia key and {2} the quoted GUID. The
                    // remaining columns are bound as parameters.
                    string sqlInsert =
                        string.Format(@"INSERT INTO ut_crpc_PlanesRetiro ("
                            + "Sys_TimeStamp, Sys_GUID, Sys_DTCreated, Sys_DTExported, SistemaFinanc, MontTotAportAnioInmAnterior, MontIntRealesDevengAniooInmAnt, " +
                            "HuboRetirosAnioInmAntPer, MontTotRetiradoAnioInmAntPer, MontTotExentRetiradoAnioInmAnt, MontTotExedenteAnioInmAnt, " +
                            "HuboRetirosAnioInmAnt, MontTotRetiradoAnioInmAnt, FK_Constancia_Complemento) "
                            + "VALUES ({0}, '{2}', {0}, {0}, @SistemaFinanc, @MontTotAportAnioInmAnterior, " +
                            "@MontIntRealesDevengAniooInmAnt, @HuboRetirosAnioInmAntPer, @MontTotRetiradoAnioInmAntPer, " +
                            "@MontTotExentRetiradoAnioInmAnt, @MontTotExedenteAnioInmAnt, @HuboRetirosAnioInmAnt, @MontTotRetiradoAnioInmAnt, " +
                                " {1});", DtTimeCreacion, this.PKConstancia, this.GUIDComplemento);

                    cmd.CommandText = sqlInsert;

                    //Agregar parametros de los campos    
                    cmd.Parameters.Add(ObjMain.createParameter("SistemaFinanc", this.SistemaFinanc.Checked == true ? "SI" : "NO", OleDbType.VarChar, cmd));
                    // The OleDb provider binds text-command parameters by position, not by name,
                    // so these Add calls must stay in the same order as the @ placeholders in
                    // VALUES. An empty box is stored as 0.
                    cmd.Parameters.Add(ObjMain.createParameter("MontTotAportAnioInmAnterior", Convert.ToDecimal(String.IsNullOrEmpty(this.MontTotAportAnioInmAnterior.Text) ? "0" : this.MontTotAportAnioInmAnterior.Text), OleDbType.Currency, cmd));
                    cmd.Parameters.Add(ObjMain.createParameter("MontIntRealesDevengAniooInmAnt", Convert.ToDecimal(String.IsNullOrEmpty(this.MontIntRealesDevengAniooInmAnt.Text) ? "0" : this.MontIntRealesDevengAniooInmAnt.Text), OleDbType.Currency, cmd));
                    cmd.Parameters.Add(ObjMain.createParameter("HuboRetirosAnioInmAntPer", this.HuboRetirosAnioInmAntPer.Checked == true ? "SI" : "NO", OleDbType.VarChar, cmd));
                    cmd.Parameters.Add(ObjMain.createParameter("MontTotRetiradoAnioInmAntPer", Convert.ToDecimal(String.IsNullOrEmpty(this.MontTotRetiradoAnioInmAntPer.Text) ? "0" : this.MontTotRetiradoAnioInmAntPer.Text), OleDbType.Currency, cmd));
                    cmd.Parameters.Add(ObjMain.createParameter("MontTotExentRetiradoAnioInmAnt", Convert.ToDecimal(String.IsNullOrEmpty(this.MontTotExentRetiradoAnioInmAnt.Text) ? "0" : this.MontTotExentRetiradoAnioInmAnt.Text), OleDbType.Currency, cmd));
                    cmd.Parameters.Add(ObjMain.createParameter("MontTotExedenteAnioInmAnt", Convert.ToDecimal(String.IsNullOrEmpty(this.MontTotExedenteAnioInmAnt.Text) ? "0" : this.MontTotExedenteAnioInmAnt.Text), OleDbType.Currency, cmd));
                    cmd.Parameters.Add(ObjMain.createParameter("HuboRetirosAnioInmAnt", this.HuboRetirosAnioInmAnt.Checked == true ? "SI" : "NO", OleDbType.VarChar, cmd));
                    cmd.Parameters.Add(ObjMain.createParameter("MontTotRetiradoAnioInmAnt", Convert.ToDecimal(String.IsNullOrEmpty(this.MontTotRetiradoAnioInmAnt.Text) ? "0" : this.MontTotRetiradoAnioInmAnt.Text), OleDbType.Currency, cmd));
                }
                else
                {
                    // {0} is later replaced by the list of changed columns. For example, if only
                    // SistemaFinanc changed on row 5, the result is "UPDATE ut_crpc_PlanesRetiro
                    // SET Sys_TimeStamp = #…#, SistemaFinanc = @SistemaFinanc WHERE Sys_PK = 5;".
                    string sqlUpdate =
                        "UPDATE ut_crpc_PlanesRetiro SET Sys_TimeStamp = " + DateTime.Now.ToString("#yyyy/MM/dd HH:mm:ss#") +
                        "{0} WHERE Sys_PK = " + this.PKComplemento + ";";

                    // Each column is compared by reading its stored value through getValue, which
                    // is one lookup per column. Flags are compared as the trimmed "SI"/"NO"
                    // strings.
                    Dictionary<string, object> changedColumns = new Dictionary<string, object>();
                    if (ObjMain.getValue("ut_crpc_PlanesRetiro", this.PKComplemento, "SistemaFinanc").ToString().Trim() != (this.SistemaFinanc.Checked == true ? "SI" : "NO"))
                        changedColumns.Add("SistemaFinanc", this.SistemaFinanc.Checked == true ? "SI" : "NO");

                    if (ObjMain.getValue("ut_crpc_PlanesRetiro", this.PKComplemento, "HuboRetirosAnioInmAnt").ToString().Trim() != (this.HuboRetirosAnioInmAnt.Checked == true ? "SI" : "NO"))
                        changedColumns.Add("HuboRetirosAnioInmAnt", this.HuboRetirosAnioInmAnt.Checked == true ? "SI" : "NO");

                    if (ObjMain.getValue("ut_crpc_PlanesRetiro", this.PKComplemento, "HuboRetirosAnioInmAntPer").ToString().Trim() != (this.HuboRetirosAnioInmAntPer.Checked == true ? "SI" : "NO"))
                        changedColumns.Add("HuboRetirosAnioInmAntPer", this.HuboRetirosAnioInmAntPer.Checked == true ? "SI" : "NO");


                    // As on the insert path, an empty textbox (an unchecked section) is stored as 0.
                    if (ObjMain.getValue("ut_crpc_PlanesRetiro", this.PKComplemento, "MontTotAportAnioInmAnterior").ToString().Trim() != this.MontTotAportAnioInmAnterior.Text.Trim())
                        changedColumns.Add("MontTotAportAnioInmAnterior", Convert.ToDecimal(string.IsNullOrEmpty(this.MontTotAportAnioInmAnterior.Text) ? "0" : this.MontTotAportAnioInmAnterior.Text));

                    // Amounts are compared as text, so a stored 100 and a typed "100.00" count as
                    // changed, and the same value is written again. An empty box against a stored
                    // 0 also differs, and it writes 0.
                    if (ObjMain.getValue("ut_crpc_PlanesRetiro", this.PKComplemento, "MontIntRealesDevengAniooInmAnt").ToString().Trim() != this.MontIntRealesDevengAniooInmAnt.Text.Trim())
                        changedColumns.Add("MontIntRealesDevengAniooInmAnt", Convert.ToDecimal(string.IsNullOrEmpty(this.MontIntRealesDevengAniooInmAnt.Text) ? "0" : this.MontIntRealesDevengAniooInmAnt.Text));

                    if (ObjMain.getValue("ut_crpc_PlanesRetiro", this.PKComplemento, "MontTotRetiradoAnioInmAntPer").ToString().Trim() != this.MontTotRetiradoAnioInmAntPer.Text.Trim())
                        changedColumns.Add("MontTotRetiradoAnioInmAntPer", Convert.ToDecimal(string.IsNullOrEmpty(this.MontTotRetiradoAnioInmAntPer.Text) ? "0" : this.MontTotRetiradoAnioInmAntPer.Text));

                    if (ObjMain.getValue("ut_crpc_PlanesRetiro", this.PKComplemento, "MontTotExentRetiradoAnioInmAnt").ToString().Trim() != this.MontTotExentRetiradoAnioInmAnt.Text.Trim())
                        changedColumns.Add("MontTotExentRetiradoAnioInmAnt", Convert.ToDecimal(string.IsNullOrEmpty(this.MontTotExentRetiradoAnioInmAnt.Text) ? "0" : this.MontTotExentRetiradoAnioInmAnt.Text));

                    if (ObjMain.getValue("ut_crpc_PlanesRetiro", this.PKComplemento, "MontTotExedenteAnioInmAnt").ToString().Trim() != this.MontTotExedenteAnioInmAnt.Text.Trim())
                        changedColumns.Add("MontTotExedenteAnioInmAnt", Convert.ToDecimal(string.IsNullOrEmpty(this.MontTotExedenteAnioInmAnt.Text) ? "0" : this.MontTotExedenteAnioInmAnt.Text));

                    if (ObjMain.getValue("ut_crpc_PlanesRetiro", this.PKComplemento, "MontTotRetiradoAnioInmAnt").ToString().Trim() != this.MontTotRetiradoAnioInmAnt.Text.Trim())
                        changedColumns.Add("MontTotRetiradoAnioInmAnt", Convert.ToDecimal(string.IsNullOrEmpty(this.MontTotRetiradoAnioInmAnt.Text) ? "0" : this.MontTotRetiradoAnioInmAnt.Text));


                    // With nothing changed the method returns without executing or committing.
                    // Sys_TimeStamp is not updated, and the finally block still clears the
                    // transaction.
                    if (changedColumns.Count == 0)
                        return true;

                    string columns = "";
                    // The SET list and the parameters are built in the same loop, so they keep the
                    // same order, which the positional OleDb binding needs.
                    foreach (var pair in changedColumns)
                    {
                        columns += ", " + pair.Key + " = @" + pair.Key;
                        // The parameter type follows the value's runtime type: decimal amounts
                        // become Currency, and the "SI"/"NO" flags become VarChar.
                        cmd.Parameters.Add(ObjMain.createParameter(pair.Key, pair.Value, pair.Value is decimal ? OleDbType.Currency : OleDbType.VarChar, cmd));
                    }
                    cmd.CommandText = string.Format(sqlUpdate, columns);
                }

                // Both insert and update must affect exactly one row. Any other count is turned
                // into an exception so the catch block rolls back.
                if (cmd.ExecuteNonQuery() != 1)
                    throw new Exception("Error al guardar los datos del complemento.");

                if (this.PKComplemento <= 0)
                {
                    // The new row's key is looked up by its GUID. A second Aceptar on the same
                    // form then updates this row instead of inserting another.
                    this.PKComplemento = ObjMain.getValue("ut_crpc_PlanesRetiro", this.GUIDComplemento, "Sys_PK");
                }

                ObjMain.Trans.Commit();
                return true;
            }
            catch (Exception ex)
            {
                // Undoes the insert or update before reporting. Returning false keeps the dialog
                // open.
                if (ObjMain.Trans != null) ObjMain.Trans.Rollback();
                MessageBox.Show(this, ex.Message, "FactuDesk", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
            finally
            {
                // Runs on every exit, including the early return with no changes. It leaves
                // ObjMain.Trans null so later code on the shared object starts with no open
                // transaction.
                cmd.Dispose();
                cmd = null;
                ObjMain.Trans.Dispose();
                ObjMain.Trans = null;
            }
        }


        /// <summary>
        /// Each checked section requires its amount boxes to be non-empty, and the first failing
        /// section stops the check with its message. Unchecked sections are not checked at all, and
        /// their empty boxes are saved as 0.
        /// </summary>
        private bool Validar()
        {
            if (this.SistemaFinanc.Checked)
            {
                if (String.IsNullOrEmpty(this.MontTotAportAnioInmAnterior.Text) || String.IsNullOrEmpty(this.MontIntRealesDevengAniooInmAnt.Text))
                {
                    System.Windows.Forms.MessageBox.Show(this, "Debe capturar los valores de los campos obligatorios [Monto Aportado Año. Inm. Anterior. - Int. Devengados].", "FactuDesk", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                    return false;
                }
            }

            // With this section checked, the retired, exempt and excess amounts are all required.
            if (this.HuboRetirosAnioInmAntPer.Checked)
            {
                if (String.IsNullOrEmpty(this.MontTotRetiradoAnioInmAntPer.Text) || String.IsNullOrEmpty(this.MontTotExentRetiradoAnioInmAnt.Text) || String.IsNullOrEmpty(this.MontTotExedenteAnioInmAnt.Text))
                {
                    System.Windows.Forms.MessageBox.Show(this, "Debe capturar los valores de los campos obligatorios [Monto retirado Año. Inm. Anterior. - Monto Extento del retiro - Monto Excedente del retiro].", "FactuDesk", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                    return false;
                }
            }

            // The last section needs only the single retired amount.
            if (this.HuboRetirosAnioInmAnt.Checked)
            {
                if (String.IsNullOrEmpty(this.MontTotRetiradoAnioInmAnt.Text))
                {
                    System.Windows.Forms.MessageBox.Show(this, "Debe capturar los valores de los campos obligatorios [Monto retirado ejercicio Inm. Anterior].", "FactuDesk", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                    return false;
                }
            }
            return true;
        }
    }
}
