/*
 * Edits the non-business trust complement tied to one constancia. The constructor builds the
 * controls and then calls cargarDatos. When PKConstancia is positive, cargarDatos reads the stored
 * row for that constancia, copies its columns into a Fideicomisonoempresarial object and from
 * there into the text boxes. On Aceptar, Validar checks that every box has text, and guardarDatos
 * turns the boxes into a column-to-value dictionary and passes it to ObjMain.guardarComplemento.
 * The form closes only if both steps succeed. PKComplemento and GUIDComplemento carry the row
 * identity from loading to saving and hold what the save returns.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using CFDIRetencionesPagos.BL.Complementos;

namespace CFDIRetencionesPagos.UI.Complementos
{
    public partial class dlgFideicomNoEmp : Form
    {
        /// <summary>
        /// Key of the complement row. It is 0 until cargarDatos finds a row or guardarDatos gets a
        /// key back, and it is passed to guardarComplemento on each save.
        /// </summary>
        public long PKComplemento { get; private set; }
        /// <summary>
        /// Key of the owning constancia. Only a value above 0 makes cargarDatos query the table,
        /// and it is both the query filter and the save target.
        /// </summary>
        public long PKConstancia { get; private set; }
        /// <summary>
        /// Assigned by cargarDatos when a row is found or when PKConstancia is not positive. With a
        /// positive key and no matching row it is not assigned.
        /// </summary>
        public Fideicomisonoempresarial Complemento { get; private set; }
        public cMain ObjMain { get; private set; }
        /// <summary>
        /// Passed by ref to guardarComplemento and replaced by whatever comes back, so after a save
        /// it holds the returned GUID.
        /// </summary>
        public string GUIDComplemento { get; private set; }

        public dlgFideicomNoEmp(cMain ObjMain, long PKConstancia = 0)
        {
            // The controls must exist before cargarDatos writes into their Text properties.
            InitializeComponent();
            PKComplemento = 0;
            this.PKConstancia = PKConstancia;
            this.ObjMain = ObjMain;
            cargarDatos();
        }

        private void MontTotEntradasPeriodo_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Key filtering is delegated to the shared soloDecimales routine of cMain.
            ObjMain.soloDecimales(sender, e);
        }

        private void btnAceptar_Click(object sender, EventArgs e)
        {
            // Order matters: an empty box stops here before guardarDatos tries to convert it. If
            // either step returns false the dialog stays open for correction.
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
                    DataTable dt = ObjMain.getDataTable("SELECT Sys_PK, Sys_GUID, ing_MontTotEntradasPeriodo, ing_PartPropAcumDelFideicom, ing_PropDelMontTot, ing_Concepto, ded_MontTotEgresPeriodo, ded_PartPropDelFideicom, ded_PropDelMontTot, ded_ConceptoS, ret_MontRetRelPagFideic, ret_DescRetRelPagFideic FROM ut_crpc_FideicomNoEmp WHERE FK_Constancia_Complemento = ?;", PKConstancia);
                    // Only the first row is read, so any further rows for the same constancia are
                    // ignored.
                    if (dt.Rows.Count >= 1)
                    {
                        Complemento = new Fideicomisonoempresarial();
                        PKComplemento = Convert.ToInt64(dt.Rows[0]["Sys_PK"]);
                        Complemento.GUID = dt.Rows[0]["Sys_GUID"].ToString();
                        GUIDComplemento = dt.Rows[0]["Sys_GUID"].ToString();
                        // Convert.ToDecimal throws on a DBNull column. The catch below then shows
                        // the message, and the text boxes stay empty because they are filled only
                        // after every field is read.
                        Complemento.IngresosOEntradas.MontTotEntradasPeriodo = Convert.ToDecimal(dt.Rows[0]["ing_MontTotEntradasPeriodo"]);
                        Complemento.IngresosOEntradas.PartPropAcumDelFideicom = Convert.ToDecimal(dt.Rows[0]["ing_PartPropAcumDelFideicom"]);
                        Complemento.IngresosOEntradas.PropDelMontTot = Convert.ToDecimal(dt.Rows[0]["ing_PropDelMontTot"]);
                        Complemento.IngresosOEntradas.Concepto = dt.Rows[0]["ing_Concepto"].ToString();
                        Complemento.DeduccOSalidas.MontTotEgresPeriodo = Convert.ToDecimal(dt.Rows[0]["ded_MontTotEgresPeriodo"]);
                        Complemento.DeduccOSalidas.PartPropDelFideicom = Convert.ToDecimal(dt.Rows[0]["ded_PartPropDelFideicom"]);
                        Complemento.DeduccOSalidas.PropDelMontTot = Convert.ToDecimal(dt.Rows[0]["ded_PropDelMontTot"]);
                        Complemento.DeduccOSalidas.ConceptoS = dt.Rows[0]["ded_ConceptoS"].ToString();
                        Complemento.RetEfectFideicomiso.MontRetRelPagFideic = Convert.ToDecimal(dt.Rows[0]["ret_MontRetRelPagFideic"]);
                        Complemento.RetEfectFideicomiso.DescRetRelPagFideic = dt.Rows[0]["ret_DescRetRelPagFideic"].ToString();

                        // Decimals are shown with ToString in the current culture, the same
                        // culture guardarDatos parses with. For example, 1500.25m becomes
                        // "1500.25" under a culture that uses a period separator.
                        MontTotEntradasPeriodo.Text = Complemento.IngresosOEntradas.MontTotEntradasPeriodo.ToString();
                        PartPropAcumDelFideicom.Text = Complemento.IngresosOEntradas.PartPropAcumDelFideicom.ToString();
                        PropDelMontTotIng.Text = Complemento.IngresosOEntradas.PropDelMontTot.ToString();
                        Concepto.Text = Complemento.IngresosOEntradas.Concepto;
                        MontTotEgresPeriodo.Text = Complemento.DeduccOSalidas.MontTotEgresPeriodo.ToString();
                        PartPropDelFideicom.Text = Complemento.DeduccOSalidas.PartPropDelFideicom.ToString();
                        PropDelMontTotDed.Text = Complemento.DeduccOSalidas.PropDelMontTot.ToString();
                        ConceptoS.Text = Complemento.DeduccOSalidas.ConceptoS;
                        MontRetRelPagFideic.Text = Complemento.RetEfectFideicomiso.MontRetRelPagFideic.ToString();
                        DescRetRelPagFideic.Text = Complemento.RetEfectFideicomiso.DescRetRelPagFideic;
                    }
                }
                else
                {
                    Complemento = new Fideicomisonoempresarial();
                }
            }
            catch (Exception x)
            {
                // Load errors only show a message, and the constructor still completes.
                MessageBox.Show(this, x.Message, "FactuDesk", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private bool guardarDatos()
        {
            try
            {
                Dictionary<string, object> Campos = new Dictionary<string, object>();
                // Text is parsed with the current culture. A box holding only spaces or
                // non-numeric text passes Validar but throws here, and the catch turns that into a
                // message and a false return.
                Campos.Add("ing_MontTotEntradasPeriodo", Convert.ToDecimal(MontTotEntradasPeriodo.Text));
                Campos.Add("ing_PartPropAcumDelFideicom", Convert.ToDecimal(PartPropAcumDelFideicom.Text));
                Campos.Add("ing_PropDelMontTot", Convert.ToDecimal(PropDelMontTotIng.Text));
                Campos.Add("ing_Concepto", Concepto.Text);
                Campos.Add("ded_MontTotEgresPeriodo", Convert.ToDecimal(MontTotEgresPeriodo.Text));
                Campos.Add("ded_PartPropDelFideicom", Convert.ToDecimal(PartPropDelFideicom.Text));
                Campos.Add("ded_PropDelMontTot", Convert.ToDecimal(PropDelMontTotDed.Text));
                Campos.Add("ded_ConceptoS", ConceptoS.Text);
                Campos.Add("ret_MontRetRelPagFideic", Convert.ToDecimal(MontRetRelPagFideic.Text));
                Campos.Add("ret_DescRetRelPagFideic", DescRetRelPagFideic.Text);

                string GUID = GUIDComplemento;
                // The returned key and GUID are kept on the public properties, so they can be read
                // after the dialog closes.
                PKComplemento = ObjMain.guardarComplemento("ut_crpc_FideicomNoEmp", PKConstancia, Campos, PKComplemento, ref GUID);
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
            // Todos los datos de los tres nodos son obligatorios.
            if (string.IsNullOrEmpty(MontTotEntradasPeriodo.Text) || string.IsNullOrEmpty(PartPropAcumDelFideicom.Text) || string.IsNullOrEmpty(PropDelMontTotIng.Text) || string.IsNullOrEmpty(Concepto.Text)
                || string.IsNullOrEmpty(MontTotEgresPeriodo.Text) || string.IsNullOrEmpty(PartPropDelFideicom.Text) || string.IsNullOrEmpty(PropDelMontTotDed.Text) || string.IsNullOrEmpty(ConceptoS.Text)
                || string.IsNullOrEmpty(MontRetRelPagFideic.Text) || string.IsNullOrEmpty(DescRetRelPagFideic.Text))
            {
                // IsNullOrEmpty treats a box with only spaces as filled, so whitespace gets past
                // this check.
                MessageBox.Show(this, "Debe capturar los valores de los campos obligatorios.", "FactuDesk", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
            return true;
        }
    }
}
