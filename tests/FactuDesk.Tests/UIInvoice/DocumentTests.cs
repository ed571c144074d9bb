/*
 * Creates, edits and cancels invoices, credit notes and receipts through UIInvoice.cMain and
 * checks the Comprobante rows and their details. The constructor builds a sample company and
 * prepares a CFDFunctions.cMain and its generator with the example program's helpers. It also
 * inserts one client and two products: A at 100 with 16 percent and B at 50 with 0. Fill picks
 * that client and adds two A and one B, so most tests start from a subtotal of 250, of which 200
 * is taxed at 16 percent. Document and Insert seed rows directly for the edit and cancel tests.
 */
using System;
using System.Collections.Generic;
using System.Data.OleDb;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace FactuDesk.Tests
{
    /// <summary>
    /// The document jobs of UIInvoice.cMain (invoice, credit note, receipts, edit, cancel), with the
    /// editors filled and accepted in code while they are modal: a timer hands each dialog that shows
    /// to the handler given for its type, and answers every message box (Yes), keeping its text. The
    /// library objects are made as the example host makes them.
    /// </summary>
    public class DocumentTests : FormTests
    {
        private readonly string empresa = Sample.NewCompany();
        private readonly OleDbConnection cnn;
        private readonly UIInvoice.cMain ui = new UIInvoice.cMain();
        private readonly long cliente, prodA, prodB;

        public DocumentTests()
        {
            cnn = Sample.Open(empresa);
            var cfd = new CFDFunctions.cMain();
            Ejemplo.Program.PrepararCFDFunctions(cfd, cnn, Path.Combine(Sample.Bin, "FactuDesk"));
            ui.SetObjects(cnn, cfd, Ejemplo.Program.CrearGenCFDI(cfd));
            cliente = Insert("INSERT INTO Cliente (NombreFiscal, RFC, Domicilio1) VALUES ('CLIENTE UNO SA', 'CUN010101AB1', 1)", "Cliente");
            prodA = Insert("INSERT INTO Producto (Codigo, Descripcion, Unidad, Precio, Impuesto1) VALUES ('A1', 'Tornillo', 'Pieza', 100, 16)", "Producto");
            prodB = Insert("INSERT INTO Producto (Codigo, Descripcion, Unidad, Precio, Impuesto1) VALUES ('B2', 'Servicio', 'Servicio', 50, 0)", "Producto");
        }

        public override void Dispose()
        {
            cnn.Close();
            base.Dispose();
        }

        private long Insert(string sql, string table)
        {
            // Returns MAX(Sys_PK) right after the insert, which is the new row as long as nothing
            // else inserts in between.
            new OleDbCommand(sql, cnn).ExecuteNonQuery();
            return Convert.ToInt64(Sample.Scalar(cnn, "SELECT MAX(Sys_PK) FROM " + table));
        }

        private object Value(string sql) { return Sample.Scalar(cnn, sql); }
        private double Num(string sql) { return Convert.ToDouble(Value(sql)); }

        /// <summary>Adds a product line through dlgBuscarProducto and sets its quantity.</summary>
        private void AddLine(Form editor, long producto, double cantidad)
        {
            On<UIInvoice.dlgBuscarProducto>(d =>
            {
                ListView lv = Get<ListView>(d, "lvwProducto");
                // The product is found by comparing each list item's Tag with its key.
                lv.Items.Cast<ListViewItem>().First(i => Convert.ToInt64(i.Tag) == producto).Selected = true;
                Click(d, "btnAceptar_Click");
            });
            Click(editor, "btnAgregar_Click");
            DataGridView g = Get<DataGridView>(editor, "dGrid");
            // The new line is the last grid row, and its quantity is written straight into the
            // Cantidad cell.
            g.Rows[g.Rows.Count - 1].Cells["Cantidad"].Value = cantidad;
        }

        /// <summary>Captures local taxes (name, rate, amount, "1. Retención" or "2. Traslado") through dlgOtrosImpuestosLocales, cell by cell as typed.</summary>
        private void LocalTaxes(Form editor, params object[][] filas)
        {
            On<UIInvoice.dlgOtrosImpuestosLocales>(d =>
            {
                DataGridView g = Get<DataGridView>(d, "dGrid");
                // Each row gives name, rate, amount and kind. CurrentCell is moved before every
                // value, so the cells change in the order they would be typed.
                for (int i = 0; i < filas.Length; i++)
                    for (int c = 0; c < 4; c++) { g.CurrentCell = g.Rows[i].Cells[c]; g.CurrentCell.Value = filas[i][c]; }
                Click(d, "btnAceptar_Click");
            });
            Click(editor, "btnImpLocales_Click");
        }

        private void Fill(Form editor)
        {
            // Index 0 is expected to be the client the constructor inserted, since the saved
            // invoice must name it.
            Get<ComboBox>(editor, "cboCliente").SelectedIndex = 0;
            AddLine(editor, prodA, 2);
            AddLine(editor, prodB, 1);
        }

        [Fact]
        public void ProductSearch_EnterInTheSearchBoxRunsTheSearch()
        {
            var d = new UIInvoice.dlgBuscarProducto { connection = cnn };
            int listed = -1;
            d.Shown += (s, e) =>
            {
                TextBox t = Get<TextBox>(d, "txtBuscar");
                t.Text = "Serv";
                // listed stays -1 unless the callback runs; the assert of 1 then shows that Enter
                // started a search that matched one product for Serv.
                Press(t, Keys.Enter, () => { listed = Get<ListView>(d, "lvwProducto").Items.Count; Click(d, "btnCancelar_Click"); });
            };
            d.ShowDialog();
            Assert.Empty(messages);
            Assert.Equal(1, listed);
        }

        [Fact]
        public void Invoice_IsSavedWithLinesLocalTaxAttributesAndTheBlocksNextFolio()
        {
            // With FUltimo 41 the next folio is 42, and saving must also advance the block to 42.
            new OleDbCommand("UPDATE BlockDocumentos SET FUltimo=41 WHERE Sys_PK=1", cnn).ExecuteNonQuery();
            bool enabled = false;
            On<UIInvoice.dlgNCreditoFactura>(f =>
            {
                Fill(f);
                // A transfer of 5 at 2 percent, expected back as Importe 5 in
                // OtrosImpuestosLocales.
                LocalTaxes(f, new object[] { "Impuesto cedular", 2.0, 5.0, "2. Traslado" });
                // Read after the local tax dialog has closed, to check that the editor is enabled
                // again.
                enabled = f.Enabled;
                On<UIInvoice.dlgAtributosAdicionales>(d =>
                {
                    Get<TextBox>(d, "txtMetodoDePago").Text = "Transferencia";
                    Click(d, "btnAceptar_Click");
                });
                Click(f, "btnAtributos_Click");
                Click(f, "btnAceptar_Click");
            });
            long pk = ui.crearFactura();

            Assert.True(pk > 0, string.Join("; ", messages));
            Assert.True(enabled);
            string w = " FROM Comprobante WHERE Sys_PK=" + pk;
            Assert.Equal(1L, Convert.ToInt64(Value("SELECT Documento" + w)));
            Assert.Equal(42L, Convert.ToInt64(Value("SELECT Folio" + w)));
            Assert.Equal(42L, Convert.ToInt64(Value("SELECT FUltimo FROM BlockDocumentos WHERE Sys_PK=1")));
            Assert.Equal(cliente, Convert.ToInt64(Value("SELECT Cliente" + w)));
            Assert.Equal(250.0, Num("SELECT Subtotal" + w));
            // 32 is 16 percent of the 200 from product A; product B carries 0 percent.
            Assert.Equal(32.0, Num("SELECT Impuesto1" + w));
            Assert.Equal("Transferencia", Value("SELECT XMLMetodoPago" + w));
            Assert.Equal(2L, Convert.ToInt64(Value("SELECT COUNT(*) FROM DComprobante WHERE FKComprobante=" + pk)));
            Assert.Equal(32.0, Num("SELECT SUM(Impuesto1) FROM DComprobante WHERE FKComprobante=" + pk));
            Assert.Equal(5.0, Num("SELECT Importe FROM OtrosImpuestosLocales WHERE FK_Comprobante=" + pk));
        }

        [Fact]
        public void Totals_CarryIvaIepsIshWithholdingsAndLocalTaxes()
        {
            // The rates apply to the 250 subtotal: 8 percent IEPS is 20 (16 on A, 4 on B), 3
            // percent ISH is 7.5, and the 10 and 4 percent withholdings are 25 and 10.
            ui.pIEPS = 8; ui.pISH = 3; ui.RstISR = 10; ui.RstIVA = 4;
            string total = null;
            On<UIInvoice.dlgNCreditoFactura>(f =>
            {
                Fill(f);
                Get<CheckBox>(f, "chkRetISR").Checked = true;
                Get<CheckBox>(f, "chkRetIVA").Checked = true;
                // One transfer of 5 and one withholding of 2.5; the withholding is expected to be
                // stored with a negative Importe.
                LocalTaxes(f, new object[] { "Cedular", 2.0, 5.0, "2. Traslado" }, new object[] { "Obra", 1.0, 2.5, "1. Retención" });
                // Read before Aceptar, while the editor still shows its totals.
                total = Get<Label>(f, "lblTotales").Text;
                Click(f, "btnAceptar_Click");
            });
            long pk = ui.crearNotaCredito();

            string w = " FROM Comprobante WHERE Sys_PK=" + pk;
            Assert.Equal(2L, Convert.ToInt64(Value("SELECT Documento" + w)));
            Assert.Equal(250.0, Num("SELECT Subtotal" + w));
            Assert.Equal(20.0, Num("SELECT IEPS" + w));
            Assert.Equal(7.5, Num("SELECT ISH" + w));
            Assert.Equal(34.56, Num("SELECT Impuesto1" + w), 2);   // 16% of 200 and of its 16 of IEPS
            Assert.Equal(25.0, Num("SELECT RetencionISR" + w));
            Assert.Equal(10.0, Num("SELECT RetencionIVA" + w));
            Assert.Equal(-2.5, Num("SELECT SUM(Importe) FROM OtrosImpuestosLocales WHERE Importe<0 AND FK_Comprobante=" + pk));
            // 250 + 34.56 + 20 + 7.5 + 5 - 2.5 - 25 - 10
            Assert.Contains((279.56).ToString(ui.FormatoCurrency), total);
            // The example's attributes job shows the same total.
            On<UIInvoice.dlgAtributosAdicionales>(d => { total = Get<Label>(d, "lblTotal").Text; d.DialogResult = DialogResult.Cancel; });
            // That label formats the total with #,0.00, while the editor uses ui.FormatoCurrency,
            // so each check uses its own format.
            Assert.True(Ejemplo.Program.atributosAdicionales(ui, pk, false));
            Assert.Equal("Total: " + (279.56m).ToString("#,0.00"), total);
        }

        [Fact]
        public void FeesReceipt_WithholdsAndLinksTheNotaryOperation()
        {
            bool enabled = false;
            Action<UIInvoice.Notario> guardar = n =>
            {
                // The people and the property are set through Notario's public fields instead of
                // its sub-dialogs, and one product row is added before Guardar.
                n.nombreAdquiriente = "ANA"; n.RFCAdquiriente = "XAXX010101000";
                n.nombreEnajenante = "LUIS"; n.RFCEnajenante = "XEXX010101000";
                n.tipoInmuebleN = "01"; n.estado = 14; n.pais = 1; n.precio = 1000;
                Get<TextBox>(n, "txtInstNotarial").Text = "123";
                Get<TextBox>(n, "txtAdquiriente").Text = "ANA";
                Get<TextBox>(n, "txtEnajenante").Text = "LUIS";
                Get<DataGridView>(n, "dtgProducto").Rows.Add();
                Click(n, "btnGuardar_Click");
            };
            On<UIInvoice.dlgRecibo>(f =>
            {
                Fill(f);
                On<UIInvoice.Notario>(n => Click(n, "btnCancelar_Click"));    // Cancelar first
                Click(f, "btnNotario_Click");
                // Checked after the cancelled Notario, so closing it without saving must still
                // re-enable the receipt editor.
                enabled = f.Enabled;
                On(guardar);
                // The second Notario click saves, and its operation key is expected in the
                // receipt's FK_Operacion.
                Click(f, "btnNotario_Click");
                Click(f, "btnAceptar_Click");
            });
            // The receipt is expected to be stored as Documento 3 with HONORARIOS in Sys_Info.
            long pk = ui.crearRecibo(3, UIInvoice.cMain.tipoRecibo.Honorarios);

            Assert.True(enabled);

            string w = " FROM Comprobante WHERE Sys_PK=" + pk;
            Assert.Equal(3L, Convert.ToInt64(Value("SELECT Documento" + w)));
            Assert.Equal("HONORARIOS", Value("SELECT Sys_Info" + w));
            // 25 is 10 percent of the 250 subtotal.
            Assert.Equal(25.0, Num("SELECT RetencionISR" + w));
            // The latest DatosOperacion row is the one Notario saved.
            Assert.Equal(Value("SELECT MAX(Sys_PK) FROM DatosOperacion"), Value("SELECT FK_Operacion" + w));
        }

        [Fact]
        public void RentReceipt_KeepsItsKindAndPropertyTaxAccountOnEdit()
        {
            On<UIInvoice.dlgRecibo>(f =>
            {
                Fill(f);
                Get<TextBox>(f, "txtPredial").Text = "P-778";
                Click(f, "btnAceptar_Click");
            });
            long pk = ui.crearRecibo(3, UIInvoice.cMain.tipoRecibo.Arrendamiento);
            On<UIInvoice.dlgRecibo>(f =>
            {
                // Raising the first line, product A, to 3 makes the subtotal 3 × 100 + 50 = 350
                // and the withholding 35.
                Get<DataGridView>(f, "dGrid").Rows[0].Cells["Cantidad"].Value = 3.0;
                Click(f, "btnAceptar_Click");
            });

            Assert.True(ui.ModificarComprobante(pk));
            string w = " FROM Comprobante WHERE Sys_PK=" + pk;
            Assert.Equal("ARRENDAMIENTO", Value("SELECT Sys_Info" + w));
            Assert.Equal("P-778", Value("SELECT NumeroCuentaPredial" + w));
            Assert.Equal(350.0, Num("SELECT Subtotal" + w));
            Assert.Equal(35.0, Num("SELECT RetencionISR" + w));
            Assert.Equal(1L, Convert.ToInt64(Value("SELECT Folio" + w)));
        }

        [Theory]
        [InlineData(1, "", "dlgNCreditoFactura")]
        [InlineData(2, "", "dlgNCreditoFactura")]
        [InlineData(3, "", "dlgRecibo")]
        [InlineData(1, "RESUMEN", "dlgRecibo")]
        public void ModificarComprobante_OpensTheEditorOfTheDocumentAndKeepsItsType(int documento, string info, string editor)
        {
            // Block equals documento, so each document uses the block of its own number; Folio 7
            // must survive the edit.
            long pk = Insert("INSERT INTO Comprobante (Documento, Sys_Info, Block, Folio, FechaHora, Cliente, Status) VALUES ("
                + documento + ", '" + info + "', " + documento + ", 7, '2024-03-01 10:00:00', " + cliente + ", 2)", "Comprobante");
            new OleDbCommand("INSERT INTO DComprobante (FKComprobante, IProducto, Cantidad, Unidad, Precio) VALUES (" + pk + ", " + prodB + ", 1, 'Servicio', 50)", cnn).ExecuteNonQuery();
            string opened = null, blocked = null;
            Action<Form> accept = f =>
            {
                // Records which editor appeared. The theory's third argument names the expected
                // type, and RESUMEN on document 1 must open dlgRecibo.
                opened = f.GetType().Name;
                // Another workstation writes meanwhile: no reader of ModificarComprobante is left open.
                using (OleDbConnection otra = Sample.Open(empresa))
                    try { new OleDbCommand("UPDATE Cliente SET RFC=RFC", otra).ExecuteNonQuery(); } catch (OleDbException ex) { blocked = ex.Message; }
                Click(f, "btnAceptar_Click");
            };
            On<UIInvoice.dlgNCreditoFactura>(f => accept(f));
            On<UIInvoice.dlgRecibo>(f => accept(f));

            Assert.True(ui.ModificarComprobante(pk), string.Join("; ", messages));
            Assert.Equal(editor, opened);
            // blocked stays null unless the write from the second connection threw.
            Assert.Null(blocked);
            Assert.Equal((long)documento, Convert.ToInt64(Value("SELECT Documento FROM Comprobante WHERE Sys_PK=" + pk)));
            Assert.Equal(7L, Convert.ToInt64(Value("SELECT Folio FROM Comprobante WHERE Sys_PK=" + pk)));
        }

        private long Document(long block, int status)
        {
            // Every seeded document is Documento 1 with folio 1; the cancel tests pass status 99
            // for a cancelled document and 0 for a draft.
            return Insert("INSERT INTO Comprobante (Documento, Block, Folio, FechaHora, Cliente, Status) VALUES (1, "
                + block + ", 1, '2024-03-01 10:00:00', " + cliente + ", " + status + ")", "Comprobante");
        }

        [Fact]
        public void CancelarComprobante_RefusesACancelledDocumentAndADraftCfdi()
        {
            // Both must be refused, and the draft must keep status 0.
            long cancelled = Document(1, 99), draft = Document(1, 0);

            Assert.False(ui.CancelarComprobante(cancelled));
            Assert.False(ui.CancelarComprobante(draft));
            Assert.Contains(messages, m => m.Contains("ya ha sido cancelado"));
            Assert.Contains(messages, m => m.Contains("borrador"));
            Assert.Equal(0L, Convert.ToInt64(Value("SELECT Status FROM Comprobante WHERE Sys_PK=" + draft)));
        }

        [Fact]
        public void CancelarComprobante_CancelsADraftOutsideCfdiWithoutThePac()
        {
            // A new block X with uf_CFDI_Info 0, which this test treats as outside CFDI.
            long block = Insert("INSERT INTO BlockDocumentos (Documento, Serie, FUltimo, uf_CFDI_Info) VALUES (1, 'X', 0, 0)", "BlockDocumentos");
            long pk = Document(block, 0);

            // Cancelled locally: Status becomes 99 and FechaCancelacion is filled.
            Assert.True(ui.CancelarComprobante(pk), string.Join("; ", messages));
            Assert.Equal(99L, Convert.ToInt64(Value("SELECT Status FROM Comprobante WHERE Sys_PK=" + pk)));
            Assert.False(Value("SELECT FechaCancelacion FROM Comprobante WHERE Sys_PK=" + pk) is DBNull);
        }

        [Fact]
        public void CancelarComprobante_CancelsAStampedCfdiAtThePac()
        {
            string cer = Path.Combine(empresa, "cer_digital_ejemplo_SAT", "aaa010101aaa_CSD_01");
            // The password is read from the text file beside the sample certificate and stored
            // encrypted with the example program's LlaveOculta setting.
            string clave = File.ReadAllText(Path.Combine(empresa, "cer_digital_ejemplo_SAT", "Contraseña de Clave Privada.txt")).Trim();
            var cmd = new OleDbCommand("UPDATE ut_CFDInfo SET uf_Certificado=?, uf_LLavePrivada=?, uf_PFX=?, uf_Clave=? WHERE Sys_PK=1", cnn);
            // Values are added in the order of the four ? marks: the certificate, the private key,
            // the PFX, then the encrypted password.
            foreach (string v in new[] { cer + ".cer", cer + ".key", Path.Combine(Sample.Bin, "FactuDesk", "EJFACTUDESK01", "cer_digital_ejemplo_SAT", "aaa010101aaa_CSD_01.pfx"),
                new HiddenKey.cHKey(Ejemplo.Program.Ajuste("LlaveOculta", "")).Encrypt(clave) })
                cmd.Parameters.AddWithValue("?", v);
            cmd.ExecuteNonQuery();
            On<UIInvoice.dlgNCreditoFactura>(f => { Fill(f); Click(f, "btnAceptar_Click"); });
            long pk = ui.crearFactura();
            // The electronic invoice is built first; timbrarSeleccionado is expected to return 1
            // when the stamp succeeds.
            ui.cfdi.obtenerFacturaElectronica(pk);
            Assert.True(1 == ui.cfdi.timbrarSeleccionado(pk), string.Join("; ", messages));

            Assert.True(ui.CancelarComprobante(pk), string.Join("; ", messages));
            Assert.Equal(99L, Convert.ToInt64(Value("SELECT Status FROM Comprobante WHERE Sys_PK=" + pk)));
            Assert.False(Value("SELECT FechaCancelacion FROM Comprobante WHERE Sys_PK=" + pk) is DBNull);
            // uf_CanceladoSAT 1 on the ut_CFD row shows that the cancellation also went through
            // the PAC.
            Assert.Equal(1L, Convert.ToInt64(Value("SELECT uf_CanceladoSAT FROM ut_CFD WHERE uf_IVenta=" + pk)));
        }
    }
}
