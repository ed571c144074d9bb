/*
 * A dialog that loads, edits and saves the single ut_crpc_ArrendFideicom row linked to a
 * constancia key. The constructor builds the controls and then calls cargarDatos, which reads the
 * row by that key into Complemento and the text boxes. aceptar_Click runs Validar and then
 * guardarDatos, and closes the dialog only when both succeed. guardarDatos inserts a new row when
 * PKComplemento is 0, or otherwise updates only the columns whose text changed. It works inside a
 * transaction kept on objMain.Trans, which it commits or rolls back and then disposes and clears.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using System.Data.OleDb;
using CFDIRetencionesPagos.BL.Complementos;

namespace CFDIRetencionesPagos.UI.Complementos
{
    public class dlgArrendFideicom : Form
    {
        /// <summary>
        /// Holds the values read at load. It stays null when PKConstancia is positive but no row
        /// matched, and guardarDatos never refreshes it.
        /// </summary>
        public Arrendamientoenfideicomiso Complemento { get; private set; }
        public cMain objMain { get; private set; }
        public long PKConstancia { get; private set; }
        /// <summary>
        /// A value of 0 means no stored row is known, which makes guardarDatos insert. It is set
        /// from the loaded row, or looked up by GUID right after an insert.
        /// </summary>
        public long PKComplemento { get; private set; }
        /// <summary>
        /// Loaded from Sys_GUID or generated on insert. It is the key used to find the Sys_PK of a
        /// freshly inserted row.
        /// </summary>
        public string GUIDComplemento { get; private set; }

        /// <summary>
        /// InitializeComponent must run before cargarDatos, because cargarDatos writes into the
        /// text boxes. With the default PKConstancia of 0, the boxes stay empty and an empty
        /// Complemento is created.
        /// </summary>
        public dlgArrendFideicom(cMain objMain, long PKConstancia = 0)
        {
            InitializeComponent();
            PKComplemento = 0;
            this.objMain = objMain;
            this.PKConstancia = PKConstancia;
            cargarDatos();
        }

        public void cargarDatos()
        {
            try
            {
                if (PKConstancia > 0)
                {
                    // IIF(ISNULL(...), 0, ...) turns null money columns into 0, so the
                    // Convert.ToDecimal calls below never receive DBNull. The description is not
                    // wrapped, and a DBNull there becomes an empty string through ToString.
                    string sQuery = "SELECT Sys_PK, Sys_GUID, IIF(ISNULL(PagProvEfectPorFiduc), 0, PagProvEfectPorFiduc) AS PagProvEfectPorFiduc, IIF(ISNULL(RendimFideicom), 0, RendimFideicom) AS RendimFideicom, IIF(ISNULL(DeduccCorresp), 0, DeduccCorresp) AS DeduccCorresp, IIF(ISNULL(MontTotRet), 0, MontTotRet) AS MontTotRet, IIF(ISNULL(MontResFiscDistFibras), 0, MontResFiscDistFibras) AS MontResFiscDistFibras, IIF(ISNULL(MontOtrosConceptDistr), 0, MontOtrosConceptDistr) AS MontOtrosConceptDistr, DescrMontOtrosConceptDistr FROM ut_crpc_ArrendFideicom ";
                    sQuery += "WHERE FK_Constancia_Complemento = " + PKConstancia + ";";
                    DataTable query = objMain.getDataTable(sQuery);

                    // If several rows share the constancia key, only the first one is used.
                    if (query.Rows.Count >= 1)
                    {
                        Complemento = new Arrendamientoenfideicomiso();
                        PKComplemento = Convert.ToInt64(query.Rows[0]["Sys_PK"]);
                        Complemento.GUID = query.Rows[0]["Sys_GUID"].ToString();
                        GUIDComplemento = query.Rows[0]["Sys_GUID"].ToString();
                        Complemento.PagProvEfecPorFiduc = Convert.ToDecimal(query.Rows[0]["PagProvEfectPorFiduc"]);
                        Complemento.RendimFideicom = Convert.ToDecimal(query.Rows[0]["RendimFideicom"]);
                        Complemento.DeduccCorresp = Convert.ToDecimal(query.Rows[0]["DeduccCorresp"]);
                        Complemento.MontTotRet = Convert.ToDecimal(query.Rows[0]["MontTotRet"]);
                        Complemento.MontResFiscDistFibras = Convert.ToDecimal(query.Rows[0]["MontResFiscDistFibras"]);
                        Complemento.MontOtrosConceptDistr = Convert.ToDecimal(query.Rows[0]["MontOtrosConceptDistr"]);
                        Complemento.DescrMontOtrosConceptDistr = query.Rows[0]["DescrMontOtrosConceptDistr"].ToString();
                    }
                    if (Complemento != null)
                    {
                        // Decimals are formatted with the current culture. guardarDatos re-parses
                        // them with Convert.ToDecimal in the same culture and compares them as
                        // text.
                        PagProvEfectPorFiduc.Text = Complemento.PagProvEfecPorFiduc.ToString();
                        RendimFideicom.Text = Complemento.RendimFideicom.ToString();
                        DeduccCorresp.Text = Complemento.DeduccCorresp.ToString();
                        MontTotRet.Text = Complemento.MontTotRet.ToString();
                        MontResFiscDistFibras.Text = Complemento.MontResFiscDistFibras.ToString();
                        MontOtrosConceptDistr.Text = Complemento.MontOtrosConceptDistr.ToString();
                        DescrMontOtrosConceptDistr.Text = Complemento.DescrMontOtrosConceptDistr;
                    }
                }
                else
                {
                    Complemento = new Arrendamientoenfideicomiso();
                }
            }
            catch (Exception ex)
            {
                // Any load error is shown, and the dialog stays open with whatever was filled so
                // far.
                MessageBox.Show(this, ex.Message, "FactuDesk", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Returns true when one row was written and committed, or when an update found nothing
        /// changed. Returns false after rolling back and showing the error. The transaction is
        /// begun outside the try, so a failure there reaches the caller.
        /// </summary>
        private bool guardarDatos()
        {
            objMain.Trans = objMain.Conexion.BeginTransaction();
            OleDbCommand comando = objMain.Conexion.CreateCommand();
            comando.Transaction = objMain.Trans;
            comando.CommandType = CommandType.Text;
            comando.CommandTimeout = 360;
            // The '#' characters are copied literally, producing a delimited date literal. That
            // literal is pasted into the SQL for the timestamp columns.
            string FechaHoraActual = DateTime.Now.ToString("#yyyy/MM/dd HH:mm:ss#");

            try
            {
                if (PKComplemento == 0)
                {
                    // An uppercase 32-character hex GUID without hyphens, kept so the new Sys_PK
                    // can be looked up after the insert.
                    GUIDComplemento = Guid.NewGuid().ToString().ToUpper().Replace("-", "");
                    // {0} fills three date columns with the same literal, and {1} fills the
                    // constancia key. Every other value goes through a parameter.
                    string sInsert = string.Format("INSERT INTO ut_crpc_ArrendFideicom (Sys_TimeStamp, Sys_GUID, Sys_DTCreated, Sys_DTExported, PagProvEfectPorFiduc, RendimFideicom, DeduccCorresp, MontTotRet, MontResFiscDistFibras, MontOtrosConceptDistr, DescrMontOtrosConceptDistr, FK_Constancia_Complemento) VALUES ({0}, @GUID, {0}, {0}, @PagProvEfectPorFiduc, @RendimFideicom, @DeduccCorresp, @MontTotRet, @MontResFiscDistFibras, @MontOtrosConceptDistr, @DescrMontOtrosConceptDistr, {1});", FechaHoraActual, PKConstancia);
                    comando.CommandText = sInsert;
                    // OleDb binds parameters by position, not by name. These Add calls therefore
                    // follow the placeholder order in sInsert, and reordering either one would
                    // misassign values.
                    comando.Parameters.Add(objMain.createParameter("GUID", GUIDComplemento, OleDbType.VarChar, comando));
                    // An empty box saves as 0. Text that is not a decimal throws here, and the
                    // catch rolls back the transaction.
                    comando.Parameters.Add(objMain.createParameter("PagProvEfectPorFiduc", Convert.ToDecimal(string.IsNullOrEmpty(PagProvEfectPorFiduc.Text) ? "0" : PagProvEfectPorFiduc.Text), OleDbType.Currency, comando));
                    comando.Parameters.Add(objMain.createParameter("RendimFideicom", Convert.ToDecimal(string.IsNullOrEmpty(RendimFideicom.Text) ? "0" : RendimFideicom.Text), OleDbType.Currency, comando));
                    comando.Parameters.Add(objMain.createParameter("DeduccCorresp", Convert.ToDecimal(string.IsNullOrEmpty(DeduccCorresp.Text) ? "0" : DeduccCorresp.Text), OleDbType.Currency, comando));
                    comando.Parameters.Add(objMain.createParameter("MontTotRet", Convert.ToDecimal(string.IsNullOrEmpty(MontTotRet.Text) ? "0" : MontTotRet.Text), OleDbType.Currency, comando));
                    comando.Parameters.Add(objMain.createParameter("MontResFiscDistFibras", Convert.ToDecimal(string.IsNullOrEmpty(MontResFiscDistFibras.Text) ? "0" : MontResFiscDistFibras.Text), OleDbType.Currency, comando));
                    comando.Parameters.Add(objMain.createParameter("MontOtrosConceptDistr", Convert.ToDecimal(string.IsNullOrEmpty(MontOtrosConceptDistr.Text) ? "0" : MontOtrosConceptDistr.Text), OleDbType.Currency, comando));
                    comando.Parameters.Add(objMain.createParameter("DescrMontOtrosConceptDistr", DescrMontOtrosConceptDistr.Text, OleDbType.VarChar, comando));
                }
                else
                {
                    // {0} is left right after the timestamp assignment, and each changed column is
                    // appended there. For example, if only RendimFideicom changed, the SET part
                    // becomes "Sys_TimeStamp = #...#, RendimFideicom = @RendimFideicom".
                    string sUpdate = "UPDATE ut_crpc_ArrendFideicom SET Sys_TimeStamp = " + DateTime.Now.ToString("#yyyy/MM/dd HH:mm:ss#") + "{0} WHERE Sys_PK = " + PKComplemento + ";";
                    Dictionary<string, object> Campos = new Dictionary<string, object>();

                    // Each column is compared as trimmed text against the stored value. A textual
                    // difference counts as a change even when the amounts are numerically equal,
                    // and the column is simply rewritten.
                    if (objMain.getValue("ut_crpc_ArrendFideicom", PKComplemento, "PagProvEfectPorFiduc").ToString().Trim() != PagProvEfectPorFiduc.Text.Trim())
                        Campos.Add("PagProvEfectPorFiduc", Convert.ToDecimal(string.IsNullOrEmpty(PagProvEfectPorFiduc.Text) ? "0" : PagProvEfectPorFiduc.Text));

                    if (objMain.getValue("ut_crpc_ArrendFideicom", PKComplemento, "RendimFideicom").ToString().Trim() != RendimFideicom.Text.Trim())
                        Campos.Add("RendimFideicom", Convert.ToDecimal(string.IsNullOrEmpty(RendimFideicom.Text) ? "0" : RendimFideicom.Text));

                    if (objMain.getValue("ut_crpc_ArrendFideicom", PKComplemento, "DeduccCorresp").ToString().Trim() != DeduccCorresp.Text.Trim())
                        Campos.Add("DeduccCorresp", Convert.ToDecimal(string.IsNullOrEmpty(DeduccCorresp.Text) ? "0" : DeduccCorresp.Text));

                    if (objMain.getValue("ut_crpc_ArrendFideicom", PKComplemento, "MontTotRet").ToString().Trim() != MontTotRet.Text.Trim())
                        Campos.Add("MontTotRet", Convert.ToDecimal(string.IsNullOrEmpty(MontTotRet.Text) ? "0" : MontTotRet.Text));

                    if (objMain.getValue("ut_crpc_ArrendFideicom", PKComplemento, "MontResFiscDistFibras").ToString().Trim() != MontResFiscDistFibras.Text.Trim())
                        Campos.Add("MontResFiscDistFibras", Convert.ToDecimal(string.IsNullOrEmpty(MontResFiscDistFibras.Text) ? "0" : MontResFiscDistFibras.Text));

                    if (objMain.getValue("ut_crpc_ArrendFideicom", PKComplemento, "MontOtrosConceptDistr").ToString().Trim() != MontOtrosConceptDistr.Text.Trim())
                        Campos.Add("MontOtrosConceptDistr", Convert.ToDecimal(string.IsNullOrEmpty(MontOtrosConceptDistr.Text) ? "0" : MontOtrosConceptDistr.Text));

                    if (objMain.getValue("ut_crpc_ArrendFideicom", PKComplemento, "DescrMontOtrosConceptDistr").ToString().Trim() != DescrMontOtrosConceptDistr.Text.Trim())
                        Campos.Add("DescrMontOtrosConceptDistr", DescrMontOtrosConceptDistr.Text);

                    // Nothing differs, so no statement runs and nothing is committed. The finally
                    // block still disposes the transaction.
                    if (Campos.Count == 0)
                        return true;

                    string sCampos = "";
                    foreach (KeyValuePair<string, object> Campo in Campos)
                    {
                        sCampos += ", " + Campo.Key + " = @" + Campo.Key;
                        // Placeholders and parameters are produced in the same loop, so both
                        // follow the same enumeration order, as positional binding needs. Decimals
                        // are bound as Currency and the description as VarChar.
                        comando.Parameters.Add(objMain.createParameter(Campo.Key, Campo.Value, Campo.Value is decimal ? OleDbType.Currency : OleDbType.VarChar, comando));
                    }

                    comando.CommandText = string.Format(sUpdate, sCampos);
                }

                // Exactly one affected row counts as success. Any other count throws, and the
                // catch rolls back.
                if (comando.ExecuteNonQuery() == 1)
                {
                    // The lookup by GUID runs before Commit, on the same connection. Once
                    // PKComplemento is set, a later save from this dialog takes the update path.
                    if (PKComplemento <= 0)
                        PKComplemento = objMain.getValue("ut_crpc_ArrendFideicom", GUIDComplemento, "Sys_PK");

                    objMain.Trans.Commit();
                    return true;
                }
                throw new System.Exception("Error al guardar los datos del complemento.");
            }
            catch (Exception ex)
            {
                if (objMain.Trans != null)
                    objMain.Trans.Rollback();

                MessageBox.Show(this, ex.Message, "FactuDesk", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
            finally
            {
                // Runs on every path, including the early return when nothing changed. It clears
                // objMain.Trans so that no finished transaction is reused.
                comando.Dispose();
                comando = null;
                objMain.Trans.Dispose();
                objMain.Trans = null;
            }
        }

        /// <summary>
        /// Only the first three amounts are required, and the optional ones save as 0 when empty.
        /// Text of spaces only passes this check and then fails when it is converted.
        /// </summary>
        private bool Validar()
        {
            if (string.IsNullOrEmpty(PagProvEfectPorFiduc.Text)
                || string.IsNullOrEmpty(RendimFideicom.Text)
                || string.IsNullOrEmpty(DeduccCorresp.Text)
                )
            {
                MessageBox.Show(this, "Debe capturar los valores de los campos obligatorios.", "FactuDesk", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }

            return true;
        }
        /// <summary>
        /// The form has no control box, so this button is the visible way out. The dialog stays
        /// open until validation and saving both succeed.
        /// </summary>
        private void aceptar_Click(object sender, EventArgs e)
        {
            if (!Validar())
                return;

            if (!guardarDatos())
                return;

            Close();
        }

        /// <summary>
        /// This one handler is attached to all six amount boxes but not to the description, and it
        /// hands the key filtering to objMain.soloDecimales.
        /// </summary>
        private void MontResFiscDistFibras_KeyPress(object sender, KeyPressEventArgs e)
        {
            objMain.soloDecimales(sender, e);
        }

        /// <summary>
        /// Left empty; all loading happens in the constructor.
        /// </summary>
        private void dlgArrendFideicom_Load(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Disposing components also disposes the tooltip, which was created with that container.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the layout: the three required amounts with bold labels in the top row, the three
        /// optional amounts below them, and the multiline description under those. Tab order runs
        /// through the boxes and then to Aceptar.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.PagProvEfectPorFiduc = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.RendimFideicom = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.DeduccCorresp = new System.Windows.Forms.TextBox();
            this.label4 = new System.Windows.Forms.Label();
            this.MontTotRet = new System.Windows.Forms.TextBox();
            this.label5 = new System.Windows.Forms.Label();
            this.MontResFiscDistFibras = new System.Windows.Forms.TextBox();
            this.label6 = new System.Windows.Forms.Label();
            this.MontOtrosConceptDistr = new System.Windows.Forms.TextBox();
            this.label7 = new System.Windows.Forms.Label();
            this.DescrMontOtrosConceptDistr = new System.Windows.Forms.TextBox();
            this.aceptar = new System.Windows.Forms.Button();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.SuspendLayout();
            // 
            // PagProvEfectPorFiduc
            // 
            this.PagProvEfectPorFiduc.Location = new System.Drawing.Point(12, 34);
            this.PagProvEfectPorFiduc.Name = "PagProvEfectPorFiduc";
            this.PagProvEfectPorFiduc.Size = new System.Drawing.Size(100, 20);
            this.PagProvEfectPorFiduc.TabIndex = 0;
            this.PagProvEfectPorFiduc.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.toolTip1.SetToolTip(this.PagProvEfectPorFiduc, "Requerido para expresar el importe del pago efectuado por parte del fiduciario al arrendador de bienes en el periodo.");
            this.PagProvEfectPorFiduc.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.MontResFiscDistFibras_KeyPress);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.Location = new System.Drawing.Point(12, 18);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(92, 13);
            this.label1.TabIndex = 1;
            this.label1.Text = "Pago Fiducario";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label2.Location = new System.Drawing.Point(118, 18);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(100, 13);
            this.label2.TabIndex = 3;
            this.label2.Text = "Rend. obtenidos";
            // 
            // RendimFideicom
            // 
            this.RendimFideicom.Location = new System.Drawing.Point(118, 34);
            this.RendimFideicom.Name = "RendimFideicom";
            this.RendimFideicom.Size = new System.Drawing.Size(100, 20);
            this.RendimFideicom.TabIndex = 1;
            this.RendimFideicom.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.toolTip1.SetToolTip(this.RendimFideicom, "Requerido para expresar el importe de los rendimientos obtenidos en el periodo por el arrendamiento de bienes.");
            this.RendimFideicom.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.MontResFiscDistFibras_KeyPress);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label3.Location = new System.Drawing.Point(224, 18);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(81, 13);
            this.label3.TabIndex = 7;
            this.label3.Text = "Deducciones";
            // 
            // DeduccCorresp
            // 
            this.DeduccCorresp.Location = new System.Drawing.Point(224, 34);
            this.DeduccCorresp.Name = "DeduccCorresp";
            this.DeduccCorresp.Size = new System.Drawing.Size(100, 20);
            this.DeduccCorresp.TabIndex = 2;
            this.DeduccCorresp.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.toolTip1.SetToolTip(this.DeduccCorresp, "Requerido para expresar el importe de las deducciones correspondientes al arrendamiento de los bienes durante el periodo.");
            this.DeduccCorresp.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.MontResFiscDistFibras_KeyPress);
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(12, 75);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(72, 13);
            this.label4.TabIndex = 5;
            this.label4.Text = "Total retenido";
            // 
            // MontTotRet
            // 
            this.MontTotRet.Location = new System.Drawing.Point(12, 91);
            this.MontTotRet.Name = "MontTotRet";
            this.MontTotRet.Size = new System.Drawing.Size(100, 20);
            this.MontTotRet.TabIndex = 3;
            this.MontTotRet.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.toolTip1.SetToolTip(this.MontTotRet, "Opcional para expresar el monto total de la retención del arrendamiento de los bienes del periodo.");
            this.MontTotRet.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.MontResFiscDistFibras_KeyPress);
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(118, 75);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(78, 13);
            this.label5.TabIndex = 11;
            this.label5.Text = "Monto FIBRAS";
            // 
            // MontResFiscDistFibras
            // 
            this.MontResFiscDistFibras.Location = new System.Drawing.Point(118, 91);
            this.MontResFiscDistFibras.Name = "MontResFiscDistFibras";
            this.MontResFiscDistFibras.Size = new System.Drawing.Size(100, 20);
            this.MontResFiscDistFibras.TabIndex = 4;
            this.MontResFiscDistFibras.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.toolTip1.SetToolTip(this.MontResFiscDistFibras, "Opcional para expresar el monto del resultado fiscal distribuido por FIBRAS.");
            this.MontResFiscDistFibras.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.MontResFiscDistFibras_KeyPress);
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(224, 75);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(85, 13);
            this.label6.TabIndex = 9;
            this.label6.Text = "Otros conceptos";
            // 
            // MontOtrosConceptDistr
            // 
            this.MontOtrosConceptDistr.Location = new System.Drawing.Point(224, 91);
            this.MontOtrosConceptDistr.Name = "MontOtrosConceptDistr";
            this.MontOtrosConceptDistr.Size = new System.Drawing.Size(100, 20);
            this.MontOtrosConceptDistr.TabIndex = 5;
            this.MontOtrosConceptDistr.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.toolTip1.SetToolTip(this.MontOtrosConceptDistr, "Opcional para expresar el monto de otros conceptos distribuidos.");
            this.MontOtrosConceptDistr.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.MontResFiscDistFibras_KeyPress);
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(12, 130);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(186, 13);
            this.label7.TabIndex = 15;
            this.label7.Text = "Descripción de conceptos distribuidos";
            // 
            // DescrMontOtrosConceptDistr
            // 
            this.DescrMontOtrosConceptDistr.Location = new System.Drawing.Point(12, 146);
            this.DescrMontOtrosConceptDistr.Multiline = true;
            this.DescrMontOtrosConceptDistr.Name = "DescrMontOtrosConceptDistr";
            this.DescrMontOtrosConceptDistr.Size = new System.Drawing.Size(312, 102);
            this.DescrMontOtrosConceptDistr.TabIndex = 6;
            this.toolTip1.SetToolTip(this.DescrMontOtrosConceptDistr, "Opcional para describir los conceptos distribuidos cuando se señalen otros conceptos.");
            // 
            // aceptar
            // 
            this.aceptar.Location = new System.Drawing.Point(235, 254);
            this.aceptar.Name = "aceptar";
            this.aceptar.Size = new System.Drawing.Size(91, 41);
            this.aceptar.TabIndex = 7;
            this.aceptar.Text = "Aceptar";
            this.aceptar.UseVisualStyleBackColor = true;
            this.aceptar.Click += new System.EventHandler(this.aceptar_Click);
            // 
            // dlgArrendFideicom
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(338, 307);
            this.ControlBox = false;
            this.Controls.Add(this.aceptar);
            this.Controls.Add(this.label7);
            this.Controls.Add(this.DescrMontOtrosConceptDistr);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.MontResFiscDistFibras);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.MontOtrosConceptDistr);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.DeduccCorresp);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.MontTotRet);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.RendimFideicom);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.PagProvEfectPorFiduc);
            this.Name = "dlgArrendFideicom";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Arrendamiento en fideicomiso (Obligatorio)";
            this.Load += new System.EventHandler(this.dlgArrendFideicom_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        /// <summary>
        /// Owns toolTip1 and is released in Dispose.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.TextBox PagProvEfectPorFiduc;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox RendimFideicom;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.TextBox DeduccCorresp;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.TextBox MontTotRet;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.TextBox MontResFiscDistFibras;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.TextBox MontOtrosConceptDistr;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.TextBox DescrMontOtrosConceptDistr;
        private System.Windows.Forms.Button aceptar;
        private System.Windows.Forms.ToolTip toolTip1;
    }
}
