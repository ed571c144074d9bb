/*
 * Edits one document row. `addNew` or `Edit` first calls `iniciar`, which resets the shared state
 * and fills the customer and block lists. Grid edits, the withholding checkboxes and the local-tax
 * dialog all funnel into `calcular`, which refreshes the private totals. `guardar` recomputes
 * those totals and writes them with the lines and local taxes in one transaction. `connection`,
 * `uimain`, `Documento` and `BlockDoc` have to be set before `addNew`, because `iniciar` lists
 * blocks by `Documento`. `Edit` takes `Documento` from the loaded row. The caller reads `ButtonOK`
 * and `PKComprobante` after the form hides.
 */
using System;
using System.Data.OleDb;
using System.Windows.Forms;
using CFDFunctions;

namespace UIInvoice
{
    /// <summary>
    /// Edits one invoice (Documento 1) or credit note (Documento 2): customer, date, numbering block
    /// and folio, the lines picked with dlgBuscarProducto, the taxes at the rates cMain hands in, the
    /// local taxes and the additional attributes. Aceptar saves Comprobante, its DComprobante rows and
    /// its OtrosImpuestosLocales rows in one transaction, sets ButtonOK and PKComprobante and hides.
    /// </summary>
    public partial class dlgNCreditoFactura : Form
    {
        public CFDFunctions.cMain CFDFunct;
        /// <summary>
        /// Shared by every entity object and command here. `guardar` begins a transaction on it, so
        /// it has to be open by then.
        /// </summary>
        public OleDbConnection connection;
        /// <summary>
        /// Dereferenced when loading attributes and opening the attribute dialogs. Only
        /// `unidadPredeterminada` tolerates null.
        /// </summary>
        public cMain uimain;
        /// <summary>
        /// Filters the block list in `iniciar` and is written to the saved row. `Edit` overwrites
        /// it with the loaded document's value.
        /// </summary>
        public Int64 Documento;
        public string DocActual = "";
        /// <summary>
        /// Display format for the Precio and Importe columns and for every amount in the totals
        /// label.
        /// </summary>
        public string FormatCurrency = "$ #,#.00";
        /// <summary>
        /// Decimals kept when `numero` parses quantities, prices and rates.
        /// </summary>
        public int numDec = 6;
        /// <summary>
        /// Block that `addNew` preselects.
        /// </summary>
        public Int64 BlockDoc;
        /// <summary>
        /// Pads the folio for display, so folio 42 shows as 000042.
        /// </summary>
        public string FormatoCodigo = "000000";
        /// <summary>
        /// Percentages, so 16 means 16 %. `calcular` and `guardar` divide them by 100.
        /// </summary>
        public double ImpIVA = 16, pIEPS, pISH, pRetISR, pRetIVA;
        /// <summary>
        /// Read by the caller after `Hide`. It is true only after a successful save.
        /// </summary>
        public bool ButtonOK = false;
        /// <summary>
        /// Zero for a new, unsaved document. It is set after a successful `Edit` load or save.
        /// </summary>
        public Int64 PKComprobante;

        /// <summary>
        /// A `sys_PK` of 0 marks the row as new, which makes `guardar` take a new folio.
        /// </summary>
        protected EDOInvoice.Comprobante comprobante;
        /// <summary>
        /// Stays null until `iniciar` runs. `calcular` returns early while it is null, so checkbox
        /// events fired before `addNew` or `Edit` are ignored.
        /// </summary>
        private cOtrosImpuestosLocales impLocales;
        /// <summary>
        /// A struct, so every assignment copies it.
        /// </summary>
        private cMain.structAtributosAdicionales atributos;
        /// <summary>
        /// Filled only by `calcular`. `guardar` saves these values, which is why it calls
        /// `calcular` first.
        /// </summary>
        private double subtotal, iva, ieps, ish, retISR, retIVA, total;
        /// <summary>
        /// Guards against re-entry: writing the Importe cells in `calcular` raises
        /// `CellValueChanged`, which would call `calcular` again.
        /// </summary>
        private bool calculando = false;
        /// <summary>
        /// Set by `Edit` for status 99. It disables Aceptar and opens the other dialogs in
        /// view-only mode.
        /// </summary>
        private bool soloLectura = false;

        public dlgNCreditoFactura()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Makes the Aceptar and Cancelar buttons visible.
        /// </summary>
        public void showButtons()
        {
            btnAceptar.Visible = true;
            btnCancelar.Visible = true;
        }

        /// <summary>
        /// Prepares a new document of type Documento in the block BlockDoc, dated now and pending.
        /// </summary>
        public virtual void addNew()
        {
            // Runs `iniciar` first so the block list exists before a block is selected.
            iniciar(new EDOInvoice.Comprobante());
            comprobante.addNew();
            atributos.IsNewDoc = true;
            atributos.FormaDePago = "Pago en una sola exhibición";
            atributos.MetodoDePago = "No identificado";
            seleccionar(cboBlock, BlockDoc);
            dtpFecha.Value = DateTime.Now;
            // The status is stored as the list index: 0 Borrador, 1 Pagado, 2 Pendiente.
            cboStatus.SelectedIndex = 2;
            // Shows the zero totals of the empty grid.
            calcular(null, null);
        }

        /// <summary>
        /// Loads a saved document with its lines and local taxes; false when it cannot be read. A
        /// cancelled document is shown read-only.
        /// </summary>
        public virtual bool Edit(Int64 pk)
        {
            // Any exception returns false, possibly leaving the form partly filled.
            try
            {
                EDOInvoice.Comprobante c = new EDOInvoice.Comprobante();
                c.connection = connection;
                if (!c.loadBySys_PK(pk))
                    return false;
                // Must precede `iniciar` so the block list matches this document's kind.
                Documento = c.Documento;
                iniciar(c);
                // Set after `iniciar`, because `iniciar` resets it to 0.
                PKComprobante = pk;
                seleccionar(cboCliente, c.Cliente);
                seleccionar(cboBlock, c.Block);
                // `guardar` assigns block and folio only to new rows, so a different block would
                // not be saved anyway.
                cboBlock.Enabled = false;
                txtFolio.Text = c.Folio.ToString(FormatoCodigo);
                dtpFecha.Value = c.FechaHora;
                // Values outside 0..2, such as 99, leave no selection. `guardar` would then refuse
                // with "Seleccione el estatus."
                cboStatus.SelectedIndex = c.Status >= 0 && c.Status <= 2 ? c.Status : -1;
                // These raise `CheckedChanged` and so `calcular` while the grid is still empty.
                // The `calcular` at the end recomputes with the lines.
                chkRetISR.Checked = c.RetencionISR > 0;
                chkRetIVA.Checked = c.RetencionIVA > 0;
                atributos.FormaDePago = uimain.stringFieldValue(c, "XMLFormaPago");
                atributos.CondicionesDePago = uimain.stringFieldValue(c, "XMLCondicionesPago");
                atributos.MetodoDePago = uimain.stringFieldValue(c, "XMLMetodoPago");
                atributos.NumeroDeCuenta = uimain.stringFieldValue(c, "XMLNumeroCuentaPago");
                if (!impLocales.load(pk))
                    return false;

                // The LEFT JOIN keeps lines whose product row is missing. Their code and
                // description become empty strings and their IVA rate 0. The rate comes from the
                // product's current `Impuesto1`, not from the stored line tax. Ordering by
                // `Sys_PK` restores the original line order.
                OleDbCommand cmd = new OleDbCommand("SELECT DComprobante.IProducto, Producto.Codigo, Producto.Descripcion, DComprobante.Cantidad, DComprobante.Unidad, DComprobante.Precio, Producto.Impuesto1 FROM DComprobante LEFT JOIN Producto ON DComprobante.IProducto=Producto.Sys_PK WHERE DComprobante.FKComprobante=? ORDER BY DComprobante.Sys_PK", connection);
                // OleDb binds `?` markers by position, so the parameter name does not matter.
                cmd.Parameters.AddWithValue("@pk", pk);
                using (OleDbDataReader rs = cmd.ExecuteReader())
                {
                    while (rs.Read())
                        agregarFila(Convert.ToInt64(rs.GetValue(0)), Convert.ToString(rs.GetValue(1)), Convert.ToString(rs.GetValue(2)),
                            Convert.ToDouble(rs.GetValue(3)), Convert.ToString(rs.GetValue(4)), Convert.ToDouble(rs.GetValue(5)),
                            rs.IsDBNull(6) ? 0 : Convert.ToDouble(rs.GetValue(6)));
                }
                // 99 marks a cancelled document.
                soloLectura = c.Status == 99;
                btnAceptar.Enabled = !soloLectura;
                calcular(null, null);
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Starts the form on a document: empty lines and local taxes, the customers and the blocks
        /// of Documento in their lists.
        /// </summary>
        private void iniciar(EDOInvoice.Comprobante c)
        {
            comprobante = c;
            comprobante.connection = connection;
            // Reset so that a failed `Edit` or a new document never keeps an earlier key.
            PKComprobante = 0;
            impLocales = new cOtrosImpuestosLocales();
            impLocales.connection = connection;
            atributos = new cMain.structAtributosAdicionales();
            // Starts the document with no lines.
            dGrid.Rows.Clear();
            cFieldValue.llenar(cboCliente.Items, connection, "SELECT Sys_PK, NombreFiscal FROM Cliente ORDER BY NombreFiscal");
            // `Documento` fills the `?` marker, so only this document kind's blocks are offered.
            cFieldValue.llenar(cboBlock.Items, connection, "SELECT Sys_PK, Serie FROM BlockDocumentos WHERE Documento=? ORDER BY Sys_PK", Documento);
        }

        private void seleccionar(ComboBox cbo, Int64 key)
        {
            cbo.SelectedIndex = cFieldValue.indice(cbo.Items, key);
        }

        private void dlgNCreditoFactura_Load(object sender, EventArgs e)
        {
            // Runs on first show, possibly after `addNew` or `Edit` has filled the form.
            this.Text = DocActual;
            dGrid.Columns["Importe"].DefaultCellStyle.Format = FormatCurrency;
            dGrid.Columns["Precio"].DefaultCellStyle.Format = FormatCurrency;
        }

        /// <summary>
        /// Unit of a product that has none: the one set in cMain for invoices, credit notes and
        /// summaries.
        /// </summary>
        protected virtual string unidadPredeterminada()
        {
            return uimain == null ? "" : uimain.UnidadPredFacYNCredito_Resumen;
        }

        private void btnAgregar_Click(object sender, EventArgs e)
        {
            dlgBuscarProducto dlg = new dlgBuscarProducto();
            dlg.connection = connection;
            dlg.ShowDialog(this);
            // Restores input to this form after the dialog closes.
            this.Enabled = true;    // dlgBuscarProducto ends with Hide(), which under Mono leaves this form disabled
            long pk = dlg.PKProducto;
            dlg.Dispose();
            // A `PKProducto` of 0 means no product was chosen.
            if (pk == 0)
                return;
            EDOInvoice.Producto p = new EDOInvoice.Producto();
            p.connection = connection;
            if (!p.loadBySys_PK(pk))
            {
                MessageBox.Show("Error al cargar datos del producto. " + p.lastError, DocActual, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            // A new line starts at quantity 1 with the product's price and IVA rate. An empty
            // product unit falls back to `unidadPredeterminada`.
            agregarFila(pk, p.Codigo, p.Descripcion, 1, string.IsNullOrEmpty(p.Unidad) ? unidadPredeterminada() : p.Unidad, p.Precio, p.Impuesto1);
            calcular(null, null);
        }

        private void agregarFila(long pkProducto, string codigo, string descripcion, double cantidad, string unidad, double precio, double tasaIVA)
        {
            // Values go in column order Codigo … Importe. Importe starts at 0 until `calcular`
            // fills it.
            int i = dGrid.Rows.Add(codigo, descripcion, cantidad, unidad, precio, tasaIVA, 0.0);
            // The product key is boxed as a long. `guardar` unboxes it with `(long)`, which only
            // works for that exact type.
            dGrid.Rows[i].Tag = pkProducto;
        }

        private void btnQuitar_Click(object sender, EventArgs e)
        {
            // `CurrentRow` is null when the grid has no rows.
            if (dGrid.CurrentRow != null)
            {
                dGrid.Rows.Remove(dGrid.CurrentRow);
                calcular(null, null);
            }
        }

        private void dGrid_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            // A row index of -1 is a header change and is ignored.
            if (e.RowIndex >= 0)
                calcular(null, null);
        }

        private double numero(DataGridViewCell c)
        {
            double d;
            // Strips "$" and blanks, then parses. "$12.5" gives 12.5, while empty, null or
            // non-numeric values give 0. The result is rounded to `numDec` decimals.
            return double.TryParse(Convert.ToString(c.Value).Replace("$", "").Trim(), out d) ? Math.Round(d, numDec) : 0;
        }

        /// <summary>
        /// Totals of the document. Per line: amount = quantity x price; IVA at the product's rate on
        /// the amount and on its IEPS. On the subtotal: IEPS at pIEPS, ISH at pISH, and, when checked,
        /// the ISR and IVA withholdings at pRetISR and pRetIVA. Total = subtotal + IVA + IEPS + ISH
        /// + local transfers - local withholdings - withholdings.
        /// </summary>
        protected void calcular(object sender, EventArgs e)
        {
            if (calculando || impLocales == null)
                return;
            calculando = true;
            // `ieps`, `ish` and `total` need no reset because they are reassigned below. Example:
            // quantity 2, price 10.005, IVA 16, `pIEPS` 8. The importe is 20.01 and the IVA is
            // 3.20 + 0.128, rounded to 3.33. IEPS is 1.60, so the total is 24.94.
            subtotal = iva = retISR = retIVA = 0;
            foreach (DataGridViewRow r in dGrid.Rows)
            {
                double importe = Math.Round(numero(r.Cells["Cantidad"]) * numero(r.Cells["Precio"]), 2);
                double tasa = numero(r.Cells["IVA"]);
                // The write raises `CellValueChanged`, and the `calculando` flag stops that nested
                // call.
                r.Cells["Importe"].Value = importe;
                subtotal += importe;
                // The IVA on the line's IEPS share is added unrounded. Only the final sum is
                // rounded.
                iva += Math.Round(importe * tasa / 100, 2) + importe * pIEPS / 100 * tasa / 100;
                // Withholdings are rounded per line, so their sum can differ by cents from
                // rounding once on the subtotal.
                if (chkRetISR.Checked) retISR += Math.Round(importe * pRetISR / 100, 2);
                if (chkRetIVA.Checked) retIVA += Math.Round(importe * pRetIVA / 100, 2);
            }
            iva = Math.Round(iva, 2);
            ieps = Math.Round(subtotal * pIEPS / 100, 2);
            ish = Math.Round(subtotal * pISH / 100, 2);
            total = Math.Round(subtotal + iva + ieps + ish + impLocales.TotaldeTraslados - impLocales.TotaldeRetenciones - retISR - retIVA, 2);
            lblTotales.Text = "Subtotal: " + subtotal.ToString(FormatCurrency) + "\nIVA: " + iva.ToString(FormatCurrency)
                + "\nIEPS: " + ieps.ToString(FormatCurrency) + "\nISH: " + ish.ToString(FormatCurrency)
                + "\nRet. ISR: " + retISR.ToString(FormatCurrency) + "\nRet. IVA: " + retIVA.ToString(FormatCurrency)
                + "\nImp. locales: " + (impLocales.TotaldeTraslados - impLocales.TotaldeRetenciones).ToString(FormatCurrency)
                + "\nTotal: " + total.ToString(FormatCurrency);
            calculando = false;
        }

        private void btnImpLocales_Click(object sender, EventArgs e)
        {
            dlgOtrosImpuestosLocales dlg = new dlgOtrosImpuestosLocales();
            // The dialog receives the current local taxes. `disableForm` makes it view-only for
            // cancelled documents.
            dlg.setOtrosImpuestoLocales(impLocales);
            if (soloLectura)
                dlg.disableForm();
            dlg.ShowDialog(this);
            this.Enabled = true;    // the same with dlgOtrosImpuestosLocales
            if (dlg.ButtonOK)
            {
                // The dialog's object replaces the old one. Its connection is set again and the
                // total is refreshed.
                impLocales = dlg.otrosImpuestosLocales;
                impLocales.connection = connection;
                calcular(null, null);
            }
            dlg.Dispose();
        }

        private void btnAtributos_Click(object sender, EventArgs e)
        {
            // Hands the current total to the attribute dialogs.
            atributos.Total = (decimal)total;
            if (soloLectura)
            {
                uimain.Mostrar_AtributosAdicionales(atributos);
                return;
            }
            // A copy comes back. It replaces the form's attributes only when the user accepted.
            cMain.structAtributosAdicionales a = uimain.Editar_AtributosAdicionales(atributos);
            if (a.OK)
                atributos = a;
        }

        /// <summary>
        /// Values that only some documents carry (receipts: kind, property tax account, notary
        /// operation).
        /// </summary>
        protected virtual void asignarCampos()
        {
        }

        /// <summary>
        /// A row that lacks the field gets it added as a Variant. Otherwise only the value is set.
        /// </summary>
        protected void asignar(string campo, object valor)
        {
            if (comprobante.field(campo) == null)
                comprobante.addField(campo, OleDbType.Variant, 0, valor, false);
            else
                comprobante.field(campo).value = valor;
        }

        /// <summary>
        /// Values bind to the `?` markers in the order given.
        /// </summary>
        private void ejecutar(OleDbTransaction tran, string sql, params object[] valores)
        {
            OleDbCommand cmd = new OleDbCommand(sql, connection, tran);
            foreach (object v in valores)
                cmd.Parameters.AddWithValue("?", v);
            cmd.ExecuteNonQuery();
        }

        /// <summary>
        /// Saves the document in one transaction. On the first save the folio is the block's
        /// FUltimo + 1, and the block keeps it as its new FUltimo.
        /// </summary>
        private bool guardar()
        {
            cFieldValue cliente = cboCliente.SelectedItem as cFieldValue;
            cFieldValue block = cboBlock.SelectedItem as cFieldValue;
            // Checks run in order: customer, block, lines, status. Only the first failure is
            // reported.
            string error = cliente == null ? "Seleccione el cliente." : block == null ? "No hay un block de documentos para " + DocActual + "."
                : dGrid.Rows.Count == 0 ? "Agregue al menos un producto." : cboStatus.SelectedIndex < 0 ? "Seleccione el estatus." : null;
            if (error != null)
            {
                MessageBox.Show(error, DocActual, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return false;
            }
            // Recomputes so the saved totals match the grid as it is now.
            calcular(null, null);
            bool nuevo = comprobante.sys_PK == 0;
            OleDbTransaction tran = null;
            try
            {
                tran = connection.BeginTransaction();
                comprobante.transaction = tran;
                if (nuevo)
                {
                    EDOInvoice.BlockDocumentos b = new EDOInvoice.BlockDocumentos();
                    b.connection = connection;
                    b.transaction = tran;
                    // The counter is read and raised inside the transaction. A rollback therefore
                    // undoes the increment; for example, `FUltimo` 41 becomes folio 42 only on
                    // commit.
                    if (!b.loadBySys_PK(Convert.ToInt64(block.key)))
                        throw new Exception(b.lastError);
                    b.FUltimo = b.FUltimo + 1;
                    if (!b.update())
                        throw new Exception(b.lastError);
                    comprobante.Block = b.sys_PK;
                    comprobante.Folio = b.FUltimo;
                }
                // Cast to int for the entity field.
                comprobante.Documento = (int)Documento;
                comprobante.Cliente = Convert.ToInt64(cliente.key);
                comprobante.FechaHora = dtpFecha.Value;
                comprobante.Status = cboStatus.SelectedIndex;
                comprobante.Subtotal = subtotal;
                // Discounts and the second tax are kept as they are, written as 0 rather than NULL.
                comprobante.Descuentos = comprobante.Descuentos;
                comprobante.Impuesto1 = iva;
                comprobante.Impuesto2 = comprobante.Impuesto2;
                comprobante.IEPS = ieps;
                comprobante.ISH = ish;
                comprobante.RetencionISR = retISR;
                comprobante.RetencionIVA = retIVA;
                asignar("XMLFormaPago", atributos.FormaDePago);
                asignar("XMLCondicionesPago", atributos.CondicionesDePago);
                asignar("XMLMetodoPago", atributos.MetodoDePago);
                asignar("XMLNumeroCuentaPago", atributos.NumeroDeCuenta);
                asignarCampos();
                // Inserts a new row or updates the existing one, giving `sys_PK` a value used by
                // the child rows below.
                if (!comprobante.update())
                    throw new Exception(comprobante.lastError);

                // Lines and local taxes are rewritten whole: deleted first, then reinserted from
                // the grid and `impLocales`.
                ejecutar(tran, "DELETE FROM DComprobante WHERE FKComprobante=?", comprobante.sys_PK);
                ejecutar(tran, "DELETE FROM OtrosImpuestosLocales WHERE FK_Comprobante=?", comprobante.sys_PK);
                foreach (DataGridViewRow r in dGrid.Rows)
                {
                    EDOInvoice.DComprobante d = new EDOInvoice.DComprobante();
                    d.connection = connection;
                    d.transaction = tran;
                    d.addNew();
                    // Importe holds the amount `calcular` just wrote.
                    double importe = Convert.ToDouble(r.Cells["Importe"].Value);
                    d.FKComprobante = comprobante.sys_PK;
                    d.IProducto = (long)r.Tag;
                    d.Cantidad = numero(r.Cells["Cantidad"]);
                    d.Unidad = Convert.ToString(r.Cells["Unidad"].Value);
                    d.Precio = numero(r.Cells["Precio"]);
                    // Per-line taxes use the same rounding as `calcular`'s per-line terms.
                    d.Impuesto1 = Math.Round(importe * numero(r.Cells["IVA"]) / 100, 2);
                    d.RetencionISR = chkRetISR.Checked ? Math.Round(importe * pRetISR / 100, 2) : 0;
                    d.RetencionIVA = chkRetIVA.Checked ? Math.Round(importe * pRetIVA / 100, 2) : 0;
                    if (!d.update())
                        throw new Exception(d.lastError);
                }
                // Withholdings share the table with transfers. They are stored negated, so a
                // withholding of 50 is saved as -50.
                foreach (cRetencionLocal r in impLocales.RetencionesLocales)
                    ejecutar(tran, "INSERT INTO OtrosImpuestosLocales (FK_Comprobante, Nombre, Tasa, Importe) VALUES (?, ?, ?, ?)",
                        comprobante.sys_PK, r.ImpLocRetenido, r.TasadeRetencion, -r.Importe);
                foreach (cTrasladoLocal t in impLocales.TrasladosLocales)
                    ejecutar(tran, "INSERT INTO OtrosImpuestosLocales (FK_Comprobante, Nombre, Tasa, Importe) VALUES (?, ?, ?, ?)",
                        comprobante.sys_PK, t.ImpLocTrasladado, t.TasadeTraslado, t.Importe);
                tran.Commit();
                // Detached so later loads and saves do not use the finished transaction.
                comprobante.transaction = null;
                PKComprobante = comprobante.sys_PK;
                return true;
            }
            catch (Exception ex)
            {
                if (tran != null)
                    tran.Rollback();
                comprobante.transaction = null;
                // A failed first save returns to being new, so the next attempt inserts again and
                // takes a folio anew.
                if (nuevo)
                    comprobante.sys_PK = 0;
                MessageBox.Show("Error al guardar el documento. " + ex.Message, DocActual, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
        }

        private void btnAceptar_Click(object sender, EventArgs e)
        {
            if (guardar())
            {
                ButtonOK = true;
                // Hides instead of closing so the caller can still read `ButtonOK` and
                // `PKComprobante`.
                this.Hide();
            }
        }

        private void btnCancelar_Click(object sender, EventArgs e)
        {
            // Nothing is saved. The caller sees `ButtonOK` as false.
            ButtonOK = false;
            this.Hide();
        }
    }
}
