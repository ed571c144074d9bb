/*
 * Fills a details dialog with one voucher's line items, header fields, totals and withheld taxes
 * when the form loads. The caller must set parent and cfd before showing it, because the load
 * handler reads format strings and the message helper from parent and all data from cfd. Any
 * exception during filling is reported through parent rather than propagating.
 */
using System;
using System.Windows.Forms;
using geCFD;

namespace CFDViewer
{
    public partial class dlgDetalles : Form
    {
        public dlgDetalles()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Supplies the currency, date and folio format strings and the showMsg helper used during
        /// load, so it must be set before the dialog is shown.
        /// </summary>
        public frmMain parent;
        public cCFD cfd;

        private void dlgDetalles_Load(object sender, EventArgs e)
        {
            try
            {
                if (cfd == null)
                {
                    parent.showMsg("No se ha seleccionado el comprobante.", MessageBoxIcon.Asterisk);
                    return;
                }

                // Clearing both items and columns first keeps a repeated load from appending a
                // second set of six columns.
                lvwConceptos.Items.Clear();
                lvwConceptos.Columns.Clear();

                lvwConceptos.Columns.Add("Cantidad", 60);
                lvwConceptos.Columns.Add("Unidad", 50);
                lvwConceptos.Columns.Add("No Identificación", 95);
                lvwConceptos.Columns.Add("Descripción", 200);
                lvwConceptos.Columns.Add("Valor unitario", 80);
                lvwConceptos.Columns.Add("Importe", 80);

                // Each concept becomes one row, and its subitems must be added in the same order
                // as the columns above.
                foreach (cConcepto concepto in cfd.Conceptos)
                {
                    ListViewItem item = lvwConceptos.Items.Add(concepto.cantidad.ToString());
                    item.SubItems.Add(concepto.unidad);
                    item.SubItems.Add(concepto.noIdentificacion);
                    item.SubItems.Add(concepto.descripcion);
                    item.SubItems.Add(concepto.valorUnitario.ToString(parent.currencyFormat));
                    item.SubItems.Add(concepto.importe.ToString(parent.currencyFormat));
                }

                lblEmisor.Text = "Emisor: " + cfd.Emisor.nombre;
                lblCliente.Text = "Cliente: " + cfd.Receptor.nombre;
                lblFecha.Text = "Fecha: " + cfd.fecha.ToString(parent.dateFormat);
                lblFolio.Text = "Folio: " + cfd.folio.ToString(parent.folioFormat);
                lblSubtotal.Text = "Subtotal: " + cfd.subTotal.ToString(parent.currencyFormat);
                lblDescuento.Text = "Descuento: " + cfd.descuento.ToString(parent.currencyFormat);
                lblIVA.Text = "IVA: " + cfd.Impuestos.totalImpuestosTrasladados.ToString(parent.currencyFormat);

                // Withholdings are summed per tax name by exact, case-sensitive match, and any
                // other name is ignored. For example, ISR entries of 10 and 5 show 15. With no
                // withholdings, both labels show zero.
                double retISR = 0;
                double retIVA = 0;

                foreach (cRetencion retencion in cfd.Impuestos.Retenciones)
                {
                    if (retencion.impuesto == "ISR") retISR += retencion.importe;
                    if (retencion.impuesto == "IVA") retIVA += retencion.importe;
                }

                lblRetISR.Text = "Retención ISR: " + retISR.ToString(parent.currencyFormat);
                lblRetIVA.Text = "Retención IVA: " + retIVA.ToString(parent.currencyFormat);

                lblTotal.Text = "Total: " + cfd.total.ToString(parent.currencyFormat);
            }
            catch (Exception ex)
            {
                parent.showMsg(ex.Message);
            }
        }

        /// <summary>
        /// The button also carries DialogResult.Cancel, so a modal caller sees Cancel.
        /// </summary>
        private void btnCancel_Click(object sender, EventArgs e)
        {
            Close();
        }
    }
}
