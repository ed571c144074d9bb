/*
 * Works with the retention-and-payments certificate dialog. It uses the selected retention key to
 * find which supplementary data table applies, then opens the matching supplementary dialog to
 * read its Complemento. It also checks the captured fields, deletes selected detail rows, and
 * loads the catalogs and an existing record. obtenerComplemento and Validar report failure through
 * LastError instead of throwing, returning null or false. loadSilent fills the lists and stores
 * the record key in Sys_PK, which obtenerComplemento then passes to each supplementary dialog.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Data.SqlClient;
using CFDIRetencionesPagos.BL;
using CFDIRetencionesPagos.UI.Complementos;

namespace CFDIRetencionesPagos.UI
{
    public partial class dlgRetenciones : System.Windows.Forms.Form
    {
        /// <summary>
        /// Data access object whose getValue runs a SQL query and returns a single value as a
        /// string; each supplementary dialog also receives it.
        /// </summary>
        private cMain mainObject;
        private System.Windows.Forms.ComboBox lstTipoRetencion;
        private System.Windows.Forms.TextBox txtOtroTipo;
        private System.Windows.Forms.Button btnBuscarReceptor;
        private System.Windows.Forms.ComboBox lstPaisReceptor;
        private System.Windows.Forms.DataGridView detalleRetenciones;
        private System.Windows.Forms.TextBox montoTotRet;
        private System.Windows.Forms.TextBox montoTotExent;
        private System.Windows.Forms.TextBox montoTotGrav;
        private System.Windows.Forms.TextBox montoTotOperacion;
        private System.Windows.Forms.CheckBox extranjero;
        private System.Windows.Forms.DataGridViewTextBoxColumn BaseRet;
        private System.Windows.Forms.DataGridViewComboBoxColumn Impuesto;
        private System.Windows.Forms.DataGridViewTextBoxColumn montoRet;
        private System.Windows.Forms.DataGridViewComboBoxColumn TipoPagoRet;
        /// <summary>
        /// Receiver key; it stays 0 until a receiver is chosen, and Validar rejects any value of 0
        /// or less.
        /// </summary>
        private long PKReceptor = 0;
        /// <summary>
        /// Key of the certificate being edited, set by loadSilent and handed to each supplementary
        /// dialog's constructor.
        /// </summary>
        private long Sys_PK;

        /// <summary>
        /// Obtiene la informacion de un complemento.
        /// </summary>
        /// <returns></returns>
        private CFDIRetencionesPagos.BL.Complemento obtenerComplemento()
        {
            // Declared dynamic so Complemento and Dispose are resolved at run time on whichever
            // dialog class gets created; a missing member fails only when used and ends up in the
            // catch.
            dynamic dlg = null;

            try
            {
                /*Obtenemos Attr necesarios*/
                bool ComExt = extranjero.Checked;
                // Single quotes are doubled before the key goes inside the quoted SQL literal, so
                // O'X becomes O''X; a null SelectedValue becomes an empty string.
                string CveRetencion = Convert.ToString(lstTipoRetencion.SelectedValue).Replace("'", "''");
                string TablaComplemento = mainObject.getValue("SELECT TablaComplemento FROM ut_crp_tr_Complemento WHERE CveRetencion = '" + CveRetencion + "';");
                // The returned text goes through Convert.ToBoolean, so a value it cannot parse
                // throws and the method returns null through the catch.
                bool Obligatorio = Convert.ToBoolean(mainObject.getValue("SELECT (Obligatorio * -1) AS Obligatorio FROM ut_crp_tr_Complemento WHERE CveRetencion = '" + CveRetencion + "';"));

                // A table name that matches no case, including null when the catalog has no row
                // for the key, leaves dlg null, so there is no supplementary data.
                switch (TablaComplemento)
                {
                    case "ut_crpc_PagosExtranjeros":
                        // Foreign payments data is built only when the catalog marks it as
                        // required or the foreign-receiver box is checked. Otherwise dlg
                        // stays null and the method returns null.
                        if (Obligatorio || ComExt)
                            dlg = new Complementos.dlgPagosExtranjeros(this.mainObject, this.Sys_PK);
                        break;
                    case "ut_crpc_EnajenacionAcciones":
                        // Every table other than foreign payments opens its dialog without looking
                        // at the foreign-receiver box or the required flag.
                        dlg = new Complementos.dlgEnajenacionAcciones(this.mainObject, this.Sys_PK);
                        break;
                    case "ut_crpc_Dividendos":
                        dlg = new Complementos.dlgDividendos(this.mainObject, this.Sys_PK);
                        break;
                    case "ut_crpc_Intereses":
                        dlg = new Complementos.dlgIntereses(this.mainObject, this.Sys_PK);
                        break;
                    case "ut_crpc_ArrendFideicom":
                        dlg = new Complementos.dlgArrendFideicom(this.mainObject, this.Sys_PK);
                        break;
                    case "ut_crpc_Premios":
                        dlg = new Complementos.dlgPremios(this.mainObject, this.Sys_PK);
                        break;
                    case "ut_crpc_FideicomNoEmp":
                        dlg = new Complementos.dlgFideicomNoEmp(this.mainObject, this.Sys_PK);
                        break;
                    case "ut_crpc_PlanesRetiro":
                        dlg = new Complementos.dlgPlanesRetiro(this.mainObject, this.Sys_PK);
                        break;
                    case "ut_crpc_InteresesHipotec":
                        dlg = new Complementos.dlgInteresesHipotec(this.mainObject, this.Sys_PK);
                        break;
                    case "ut_crpc_OperConDerivados":
                        dlg = new Complementos.dlgOperConDerivados(this.mainObject, this.Sys_PK);
                        break;
                    case "ut_crpc_SectorFinanciero":
                        dlg = new Complementos.dlgSectorFinanciero(this.mainObject, this.Sys_PK);
                        break;
                }

                // Complemento is read before the finally block disposes the dialog, so the value
                // is taken while the dialog is still alive.
                if (dlg != null)
                    return dlg.Complemento;

                return null;
            }
            catch (Exception ex)
            {
                // Any failure, whether from the queries, a dialog constructor or reading
                // Complemento, is stored in LastError and gives the same null as having no
                // supplementary data, so the return value alone cannot tell the two apart.
                this.LastError = ex.Message;
                return null;
            }
            finally
            {
                // Runs on every path, including after the return above, so a created dialog is
                // disposed here whether or not an exception occurred.
                if (dlg != null)
                    dlg.Dispose();
            }
        }


        /// <summary>Deletes selected detail entries.</summary>
        private void delDetail_Click(object sender, System.EventArgs e)
        {
            // When no row is selected nothing happens, and the confirmation prompt is not shown.
            if (detalleRetenciones.SelectedRows.Count > 0)
            {
                if (MessageBox.Show(this, "¿Desea eliminar los detalles seleccionados?", "FactuDesk", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == System.Windows.Forms.DialogResult.Yes)
                {
                    // The grid's placeholder row for new entries is skipped because it cannot be
                    // removed like a committed row.
                    foreach (DataGridViewRow Selected in detalleRetenciones.SelectedRows)
                        if (!Selected.IsNewRow)
                            detalleRetenciones.Rows.Remove(Selected);
                }
            }
        }

        /// <summary>Validates the captured data.</summary>
        private bool Validar()
        {
            // Checks run in a fixed order and stop at the first failure, which moves focus to the
            // offending control and throws its message; the catch turns that into false, with the
            // message in LastError prefixed by "Error: ".
            try
            {
                // A null SelectedValue throws here, and the runtime's message is reported as a
                // validation failure.
                if (lstTipoRetencion.SelectedValue.ToString() == "25")
                {
                    if (String.IsNullOrEmpty(txtOtroTipo.Text))
                    {
                        txtOtroTipo.Focus();
                        throw new Exception("Al seleccionar otro tipo de retención es necesario capturar una descripción para este.");
                    }
                }

                if (PKReceptor <= 0)
                {
                    btnBuscarReceptor.Focus();
                    throw new Exception("Debe seleccionar un receptor para la constancia de retenciones y pagos.");
                }

                foreach (DataGridViewRow Row in detalleRetenciones.Rows)
                {
                    if (!Row.IsNewRow)
                    {
                        // Null cells become empty strings, so the checks below treat an untouched
                        // cell and a blank one alike.
                        string baseRetDet = Row.Cells[BaseRet.Index].Value == null ? "" : Row.Cells[BaseRet.Index].Value.ToString();
                        string impuestoDet = Row.Cells[Impuesto.Index].Value == null ? "" : Row.Cells[Impuesto.Index].Value.ToString();
                        string montoRetDet = Row.Cells[montoRet.Index].Value == null ? "" : Row.Cells[montoRet.Index].Value.ToString();
                        string TipoPagoRetDet = Row.Cells[TipoPagoRet.Index].Value == null ? "" : Row.Cells[TipoPagoRet.Index].Value.ToString();

                        // Per row, only the retained amount and the payment type must be filled
                        // in.
                        if (String.IsNullOrEmpty(montoRetDet) || String.IsNullOrEmpty(TipoPagoRetDet))
                        {
                            detalleRetenciones.CurrentCell = Row.Cells[0];
                            // The message uses a 1-based row number, so the grid's first row,
                            // Index 0, is reported as row "1".
                            throw new Exception("Es necesario capturar el monto retenido y seleccionar el tipo de pago para la fila \"" + (Row.Index + 1) + "\" de los detalles");
                        }
                    }
                }

                // The four totals are checked only for being empty, not for being numbers, so text
                // such as "abc" passes.
                if (String.IsNullOrEmpty(montoTotOperacion.Text))
                {
                    montoTotOperacion.Focus();
                    throw new Exception("Es necesaria la captura del monto total de la operación.");
                }

                if (String.IsNullOrEmpty(montoTotGrav.Text))
                {
                    montoTotGrav.Focus();
                    throw new Exception("Es necesaria la captura del monto total gravado.");
                }

                if (String.IsNullOrEmpty(montoTotRet.Text))
                {
                    montoTotRet.Focus();
                    throw new Exception("Es necesaria la captura del monto total retenido.");
                }

                if (String.IsNullOrEmpty(montoTotExent.Text))
                {
                    montoTotExent.Focus();
                    throw new Exception("Es necesaria la captura del monto total excento.");
                }

                return true;
            }
            catch (Exception ex)
            {
                this.LastError = "Error: " + ex.Message;
                return false;
            }
        }

        private void detalleRetenciones_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {

        }

        private void loadSilent(int PKConstancia)
        {

            // Display and value members are set before each DataSource is assigned, so the lists
            // bind with Clave as their selected value; Validar and obtenerComplemento read that
            // Clave through SelectedValue.
            lstTipoRetencion.DisplayMember = "Retenciones";
            lstTipoRetencion.ValueMember = "Clave";
            lstTipoRetencion.DataSource = CFDIRetencionesPagos.BL.Catalogos.Retenciones();

            lstPaisReceptor.DisplayMember = "Pais";
            lstPaisReceptor.ValueMember = "Clave";
            lstPaisReceptor.DataSource = CFDIRetencionesPagos.BL.Catalogos.Paises();

            Impuesto.DisplayMember = "TipoImpuesto";
            Impuesto.ValueMember = "Clave";
            Impuesto.DataSource = CFDIRetencionesPagos.BL.Catalogos.TipoImpuesto();
            
            loadDataPeriodo();
            loadSeries();

            // The key is stored after the lists are filled and before cargarConstancia runs.
            this.Sys_PK = PKConstancia;
            cargarConstancia();
        }



    }
}
