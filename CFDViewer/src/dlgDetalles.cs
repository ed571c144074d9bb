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
        /// Must be set before the dialog loads: every message and every date, folio and currency
        /// format comes from it.
        /// </summary>
        public frmMain parent;
        public cCFD cfd;

        private void dlgDetalles_Load(object sender, EventArgs e)
        {
            try
            {
                // With no invoice the dialog still opens, showing the designer's placeholder
                // labels.
                if (cfd == null)
                {
                    parent.showMsg("No se ha seleccionado el comprobante.", MessageBoxIcon.Asterisk);
                    return;
                }

                // Clearing both lets a reload avoid duplicate columns or rows.
                lvwD.Items.Clear();
                lvwD.Columns.Clear();

                lvwD.Columns.Add("Cantidad", 60);
                lvwD.Columns.Add("Unidad", 50);
                lvwD.Columns.Add("No Identificación", 95);
                lvwD.Columns.Add("Descripción", 200);
                lvwD.Columns.Add("Valor unitario", 80);
                lvwD.Columns.Add("Importe", 80);

                foreach (cConcepto temp in cfd.Conceptos)
                {
                    // The item text fills the first column; the sub-items must follow in the order
                    // the columns were added.
                    System.Windows.Forms.ListViewItem item = lvwD.Items.Add(temp.cantidad.ToString());
                    item.SubItems.Add(temp.unidad);
                    item.SubItems.Add(temp.noIdentificacion);
                    item.SubItems.Add(temp.descripcion);
                    item.SubItems.Add(temp.valorUnitario.ToString(parent.currencyFormat));
                    item.SubItems.Add(temp.importe.ToString(parent.currencyFormat));
                }

                lblEmisor.Text = "Emisor: " + cfd.Emisor.nombre;
                lblCliente.Text = "Cliente: " + cfd.Receptor.nombre;
                lblFecha.Text = "Fecha: " + cfd.fecha.ToString(parent.dateFormat);
                lblFolio.Text = "Folio: " + cfd.folio.ToString(parent.folioFormat);
                lblSubtotal.Text = "Subtotal: " + cfd.subTotal.ToString(parent.currencyFormat);
                lblDescuento.Text = "Descuento: " + cfd.descuento.ToString(parent.currencyFormat);
                lblIVA.Text = "IVA: " + cfd.Impuestos.totalImpuestosTrasladados.ToString(parent.currencyFormat);

                double retISR = 0;
                double retIVA = 0;

                // Withholdings are summed per tax by exact, case-sensitive name; any other tax is
                // ignored, and the sums stay 0 when there are none.
                foreach (cRetencion temp in cfd.Impuestos.Retenciones)
                {
                    if (temp.impuesto == "ISR") retISR += temp.importe;
                    if (temp.impuesto == "IVA") retIVA += temp.importe;
                }

                lblRetISR.Text = "Retención ISR: " + retISR.ToString(parent.currencyFormat);
                lblRetIVA.Text = "Retención IVA: " + retIVA.ToString(parent.currencyFormat);

                lblTotal.Text = "Total: " + cfd.total.ToString(parent.currencyFormat);
            }
            catch (Exception ex)
            {
                // Anything that fails while filling in is only reported, so the dialog may open
                // partly filled.
                parent.showMsg(ex.Message);
            }
        }

        private void tbnCancel_Click(object sender, EventArgs e)
        {
            Close();
        }
    }
}
