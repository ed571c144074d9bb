/*
 * Edits the interest complement tied to one constancia, using the same load, validate and save
 * sequence as dlgFideicomNoEmp. For a positive PKConstancia, the constructor loads the stored row
 * into an Intereses object and then into the controls. Aceptar runs Validar and then guardarDatos,
 * and closes only when both succeed. Three check boxes map to "SI"/"NO" columns, and three text
 * boxes map to decimal columns.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using CFDIRetencionesPagos.BL.Complementos;

namespace CFDIRetencionesPagos.UI.Complementos
{
    public partial class dlgIntereses : Form
    {
        /// <summary>
        /// It is 0 until a stored row is loaded or guardarComplemento returns a key, and it is sent
        /// back on every save.
        /// </summary>
        public long PKComplemento { get; private set; }
        public long PKConstancia { get; private set; }
        public Intereses Complemento { get; private set; }
        public cMain ObjMain { get; private set; }
        /// <summary>
        /// Passed by ref to guardarComplemento and overwritten with the value it returns.
        /// </summary>
        public string GUIDComplemento { get; private set; }

        public dlgIntereses(cMain ObjMain, long PKConstancia = 0)
        {
            // The controls are created first because cargarDatos sets their Checked and Text
            // values.
            InitializeComponent();
            PKComplemento = 0;
            this.PKConstancia = PKConstancia;
            this.ObjMain = ObjMain;
            cargarDatos();
        }

        private void MontIntNominal_KeyPress(object sender, KeyPressEventArgs e)
        {
            // The designer wires this one handler to all three amount boxes, so they all get the
            // same soloDecimales filtering.
            ObjMain.soloDecimales(sender, e);
        }

        private void btnAceptar_Click(object sender, EventArgs e)
        {
            // Validar runs first so an empty amount never reaches Convert.ToDecimal. A failed save
            // leaves the dialog open.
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
                    DataTable dt = ObjMain.getDataTable("SELECT Sys_PK, Sys_GUID, SistFinanciero, RetiroAORESRetInt, OperFinancDerivad, MontIntNominal, MontIntReal, Perdida FROM ut_crpc_Intereses WHERE FK_Constancia_Complemento = ?;", PKConstancia);
                    // Only row 0 is used. With no row, Complemento is not assigned and the
                    // controls keep their designer state: unchecked and empty.
                    if (dt.Rows.Count >= 1)
                    {
                        Complemento = new Intereses();
                        PKComplemento = Convert.ToInt64(dt.Rows[0]["Sys_PK"]);
                        Complemento.GUID = dt.Rows[0]["Sys_GUID"].ToString();
                        GUIDComplemento = dt.Rows[0]["Sys_GUID"].ToString();
                        Complemento.SistFinanciero = dt.Rows[0]["SistFinanciero"].ToString();
                        Complemento.RetiroAORESRetInt = dt.Rows[0]["RetiroAORESRetInt"].ToString();
                        Complemento.OperFinancDerivad = dt.Rows[0]["OperFinancDerivad"].ToString();
                        Complemento.MontIntNominal = Convert.ToDecimal(dt.Rows[0]["MontIntNominal"]);
                        Complemento.MontIntReal = Convert.ToDecimal(dt.Rows[0]["MontIntReal"]);
                        Complemento.Perdida = Convert.ToDecimal(dt.Rows[0]["Perdida"]);

                        // Las marcas se guardan como "SI"/"NO".
                        SistFinanciero.Checked = Complemento.SistFinanciero == "SI";
                        // The comparison is exact and case-sensitive, so any stored value other
                        // than "SI", such as "si" or an empty string, leaves the box unchecked.
                        RetiroAORESRetInt.Checked = Complemento.RetiroAORESRetInt == "SI";
                        OperFinancDerivad.Checked = Complemento.OperFinancDerivad == "SI";
                        MontIntNominal.Text = Complemento.MontIntNominal.ToString();
                        MontIntReal.Text = Complemento.MontIntReal.ToString();
                        Perdida.Text = Complemento.Perdida.ToString();
                    }
                }
                else
                {
                    Complemento = new Intereses();
                }
            }
            catch (Exception x)
            {
                MessageBox.Show(this, x.Message, "FactuDesk", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private bool guardarDatos()
        {
            try
            {
                Dictionary<string, object> Campos = new Dictionary<string, object>();
                // An unchecked box is saved as "NO" rather than an empty value, so every save
                // writes all three flags.
                Campos.Add("SistFinanciero", SistFinanciero.Checked ? "SI" : "NO");
                Campos.Add("RetiroAORESRetInt", RetiroAORESRetInt.Checked ? "SI" : "NO");
                Campos.Add("OperFinancDerivad", OperFinancDerivad.Checked ? "SI" : "NO");
                // Parsed with the current culture. Text that is not a number throws
                // FormatException, which the catch reports before returning false.
                Campos.Add("MontIntNominal", Convert.ToDecimal(MontIntNominal.Text));
                Campos.Add("MontIntReal", Convert.ToDecimal(MontIntReal.Text));
                Campos.Add("Perdida", Convert.ToDecimal(Perdida.Text));

                string GUID = GUIDComplemento;
                PKComplemento = ObjMain.guardarComplemento("ut_crpc_Intereses", PKConstancia, Campos, PKComplemento, ref GUID);
                GUIDComplemento = GUID;
                return true;
            }
            catch (Exception x)
            {
                MessageBox.Show(this, x.Message, "FactuDesk", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
        }

        private bool Validar()
        {
            // Only the three amounts are checked, because each check box always yields "SI" or
            // "NO".
            if (string.IsNullOrEmpty(MontIntNominal.Text) || string.IsNullOrEmpty(MontIntReal.Text) || string.IsNullOrEmpty(Perdida.Text))
            {
                MessageBox.Show(this, "Debe capturar los valores de los campos obligatorios.", "FactuDesk", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
            return true;
        }
    }
}
