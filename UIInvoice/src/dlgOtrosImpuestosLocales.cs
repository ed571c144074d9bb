/*
 * Shows a grid where local withholdings and transfers are entered or reviewed, and turns its rows
 * into a cOtrosImpuestosLocales object. setOtrosImpuestoLocales fills the grid from an existing
 * object, and disableForm can then make it read-only. dGrid_CellValueChanged cleans numbers as
 * they are typed. Aceptar runs createOtrosImpuestosLocales, which checks each named row and
 * rebuilds otrosImpuestosLocales. The form is hidden rather than closed, so the caller can read
 * ButtonOK and otrosImpuestosLocales afterwards.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using CFDFunctions;

namespace UIInvoice
{
    public partial class dlgOtrosImpuestosLocales : Form
    {
        /// <summary>
        /// Built fresh on each Aceptar, and set to null when checking fails, so it only holds a
        /// result after a successful Aceptar.
        /// </summary>
        public cOtrosImpuestosLocales otrosImpuestosLocales;
        /// <summary>
        /// True only after Aceptar passes checking; Cancelar resets it to false.
        /// </summary>
        public bool ButtonOK = false;

        public dlgOtrosImpuestosLocales()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Gives a view-only mode: Aceptar can't be pressed and no column can be edited.
        /// </summary>
        public void disableForm()
        {
            btnAceptar.Enabled = false;
            foreach(DataGridViewColumn c in dGrid.Columns)
            {
                c.ReadOnly = true;
            }
        }

        public void setOtrosImpuestoLocales(cOtrosImpuestosLocales otrosImpLocales)
        {
            try
            {
                dGrid.Rows.Clear();
                // Makes one row per withholding and per transfer, plus one spare row.
                dGrid.Rows.Add(otrosImpLocales.RetencionesLocales.Count + otrosImpLocales.TrasladosLocales.Count + 1);
                dGrid.Rows[0].Selected = true;
                DataGridViewRow r; 
                int x = 0;
                // Withholdings fill the first rows and transfers follow, so x carries on across
                // both loops; for 2 withholdings and 1 transfer, rows 0–1 hold withholdings and
                // row 2 the transfer.
                foreach (cRetencionLocal o in otrosImpLocales.RetencionesLocales)
                {
                    r = dGrid.Rows[x];
                    r.Cells["Nombre"].Value = o.ImpLocRetenido;
                    r.Cells["Tasa"].Value = o.TasadeRetencion;
                    r.Cells["Importe"].Value = o.Importe;
                    // The text must match a combo column item exactly, or
                    // createOtrosImpuestosLocales rejects the row.
                    r.Cells["TipoImpuesto"].Value = "1. Retención";
                    r = null;
                    x++;
                }
                foreach (cTrasladoLocal o in otrosImpLocales.TrasladosLocales)
                {
                    r = dGrid.Rows[x];
                    r.Cells["Nombre"].Value = o.ImpLocTrasladado;
                    r.Cells["Tasa"].Value = o.TasadeTraslado;
                    r.Cells["Importe"].Value = o.Importe;
                    r.Cells["TipoImpuesto"].Value = "2. Traslado";
                    r = null;
                    x++;
                }
                // Pads the grid up to 8 rows so short lists still show empty lines to type in.
                if (dGrid.Rows.Count < 8)
                {
                    dGrid.Rows.Add(8 - dGrid.Rows.Count);
                }
                dGrid.Rows[0].Selected = true;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        private bool createOtrosImpuestosLocales()
        {
            try
            {
                otrosImpuestosLocales = new cOtrosImpuestosLocales();
                string tipoImpuesto;
                double totalTraslados = 0;
                double totalRetenciones = 0;
                cRetencionLocal r;
                cTrasladoLocal  t;
                foreach(DataGridViewRow row in dGrid.Rows)
                {
                    // Rows with a blank or whitespace-only Nombre are skipped, so empty padding
                    // rows are ignored.
                    if ((row.Cells["Nombre"].Value == null ? "" : row.Cells["Nombre"].Value.ToString().Trim()) != "")
                    {
                        // An empty cell converts to 0, so a missing rate fails here. The offending
                        // row is selected and the first failure stops the whole build.
                        if (Convert.ToDouble(row.Cells["Tasa"].Value) <= 0)
                        {
                            row.Selected = true;
                            MessageBox.Show("La tasa de impuestos debe ser mayor que cero.");
                            return false;
                        }
                        if (Convert.ToDouble(row.Cells["Importe"].Value) <= 0)
                        {
                            row.Selected = true;
                            MessageBox.Show("El importe de impuesto debe ser mayor que cero.");
                            return false;
                        }
                        tipoImpuesto = row.Cells["TipoImpuesto"].Value == null ? "" : row.Cells["TipoImpuesto"].Value.ToString();
                        if (tipoImpuesto != "1. Retención" && tipoImpuesto != "2. Traslado")
                        {
                            row.Selected = true;
                            MessageBox.Show("Seleccione un tipo de impuesto.");
                            return false;
                        }
                        if (tipoImpuesto == "1. Retención")
                        {
                            r = new cRetencionLocal();
                            r.ImpLocRetenido = row.Cells["Nombre"].Value.ToString().Trim();
                            r.TasadeRetencion = Convert.ToDouble(row.Cells["Tasa"].Value);
                            r.Importe = Convert.ToDouble(row.Cells["Importe"].Value);
                            otrosImpuestosLocales.RetencionesLocales.Add(r);
                            // Totals add up Importe per kind; withholdings of 10 and 5.5 give
                            // TotaldeRetenciones 15.5.
                            totalRetenciones += r.Importe;
                            r = null;
                        }
                        else
                        {
                            t = new cTrasladoLocal();
                            t.ImpLocTrasladado = row.Cells["Nombre"].Value.ToString().Trim();
                            t.TasadeTraslado = Convert.ToDouble(row.Cells["Tasa"].Value);
                            t.Importe = Convert.ToDouble(row.Cells["Importe"].Value);
                            otrosImpuestosLocales.TrasladosLocales.Add(t);
                            totalTraslados += t.Importe;
                            t = null;
                        }
                    }
                }
                otrosImpuestosLocales.TotaldeRetenciones = totalRetenciones;
                otrosImpuestosLocales.TotaldeTraslados = totalTraslados;
                return true;
            }
            catch(Exception ex)
            {
                // Text that can't be converted to a number lands here and counts as a failed
                // check.
                MessageBox.Show(ex.Message);
                return false;
            }
        }


        private void btnCancelar_Click(object sender, EventArgs e)
        {
            ButtonOK = false;
            this.Hide();
        }

        /// <summary>
        /// On failure the dialog stays open so the user can correct the selected row.
        /// </summary>
        private void btnAceptar_Click(object sender, EventArgs e)
        {
            //Code to create a complement
            if (!createOtrosImpuestosLocales())
            {
                otrosImpuestosLocales = null;
            }
            else
            {
                ButtonOK = true;
                // Hide keeps the form and its fields alive for the caller to read.
                this.Hide();
            }
        }

        private void dGrid_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            try
            {
                // Reads CurrentCell rather than the event's cell, so the cleaning follows the cell
                // being edited.
                string strVal = dGrid.CurrentCell.Value == null ? "" : dGrid.CurrentCell.Value.ToString();
                if (strVal.Trim() == "")
                    return;
                string numClean = "";
                // Column indexes come from the grid's column order: Nombre 0, Tasa 1, Importe 2,
                // TipoImpuesto 3.
                if (dGrid.CurrentCell.ColumnIndex == 1 || dGrid.CurrentCell.ColumnIndex == 2) //Tasa, importe
                {
                    for (int i = 0; i < strVal.Length; i++)
                    {
                        // Keeps only digits, dot and the minus sign, dropping everything else
                        // (a currency sign, spaces, thousands separators), so that a negative
                        // value stays negative for the checks of Aceptar, then stores the value
                        // rounded to 2 decimals. Assigning Value raises this event again (under
                        // Mono even for an equal value), so only a changed value is assigned.
                        string validos = "-0123456789.";
                        if (validos.Contains(strVal[i].ToString()))
                            numClean += strVal[i].ToString();
                    }
                    // For example, "$1,234.567" becomes "1234.567" and is stored as 1234.57. A
                    // lone "-" or two dots fail to convert, and the empty catch then leaves the
                    // text as typed.
                    double limpio = Math.Round(Convert.ToDouble(numClean), 2);
                    if (!limpio.Equals(dGrid.CurrentCell.Value))
                        dGrid.CurrentCell.Value = limpio;
                }
            }
            catch (Exception)
            {
            }
        }

        private void dGrid_KeyPress(object sender, KeyPressEventArgs e)
        {
        
        }

        private void dlgOtrosImpuestosLocales_Load(object sender, EventArgs e)
        {
        }

        private void dGrid_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {

        }
    }
}
