/*
 * Exercises the UIInvoice catalog and capture dialogs through the cMain calls that open them, then
 * reads the database to see what each dialog wrote. Each test writes lambdas that fill a dialog's
 * controls and click its buttons by handler name. It then makes the cMain call and checks the rows
 * left behind, the return value and the collected message texts. Where one dialog opens another,
 * the inner lambdas are written inside the outer one. The Notario tests open that form directly
 * with the connection and read datosOperacionPK once it closes.
 */
using System;
using System.Collections.Generic;
using System.Data.OleDb;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using UIInvoice;
using Xunit;

namespace FactuDesk.Tests
{
    /// <summary>
    /// The customer, product, catalog, attribute and notary dialogs, opened through UIInvoice.cMain
    /// (or as dlgRecibo opens Notario) and filled in code while modal: a timer hands each dialog that
    /// shows to the handler given for its type, and answers every message box Yes, keeping its text.
    /// Catalogs are closed as their Cerrar button does, through DialogResult.
    /// </summary>
    public class DialogTests : FormTests
    {
        private readonly OleDbConnection cnn;
        private readonly cMain ui = new cMain();

        public DialogTests()
        {
            cnn = Sample.Open(Sample.NewCompany());
            // Only the connection is passed; the other two objects stay null for these tests.
            ui.SetObjects(cnn, null, null);
        }

        public override void Dispose()
        {
            cnn.Close();
            base.Dispose();
        }

        private static void Pick(System.Collections.IList items, Action<int> select, string text)
        {
            // Items are matched by their ToString text. When none matches, FindIndex gives -1, and
            // setting SelectedIndex to -1 on a ComboBox or ListBox clears the selection instead of
            // throwing.
            select(items.Cast<object>().ToList().FindIndex(i => i.ToString() == text));
        }

        private static void Pick(ListView lv, string text)
        {
            // Selects the first item whose Text matches; First throws when none does, which fails
            // the test at the missing row.
            lv.Items.Cast<ListViewItem>().First(i => i.Text == text).Selected = true;
        }

        private object Value(string sql) { return Sample.Scalar(cnn, sql); }
        /// <summary>
        /// sql is everything after FROM, so a table name with an optional WHERE clause.
        /// </summary>
        private int Count(string sql) { return Convert.ToInt32(Value("SELECT COUNT(*) FROM " + sql)); }

        [Fact]
        public void Customer_IsAddedEditedAndDeletedWithItsAddress()
        {
            On<dlgCliente>(d =>
            {
                // The code is typed as 7 and expected back padded to six digits, 000007.
                Set(d, "txtCodigo", "7");
                Set(d, "txtNombreFiscal", "CLIENTE DOS SA");
                Set(d, "txtRFC", "CDO020202AB2");
                Set(d, "txtEMail", "compras@cdos.mx");
                Set(d, "txtCalle", "Hidalgo");
                Set(d, "txtLocalidad", "Centro");
                ComboBox c = Get<ComboBox>(d, "cmbCiudad");
                // The city is picked by its displayed text, so the test does not depend on its
                // position in the list.
                Pick(c.Items, i => c.SelectedIndex = i, "Monterrey");
                Click(d, "btnAceptar_Click");
            });
            long pk = ui.agregarCliente();
            string w = " FROM Cliente WHERE Sys_PK=" + pk;
            Assert.Equal("000007", Value("SELECT Codigo" + w));
            Assert.Equal("compras@cdos.mx", Value("SELECT eMail" + w));
            // The address lives in its own Domicilio row, reached through Domicilio1.
            long dom = Convert.ToInt64(Value("SELECT Domicilio1" + w));
            Assert.Equal("Hidalgo", Value("SELECT DirCalle FROM Domicilio WHERE Sys_PK=" + dom));
            Assert.Equal("Centro", Value("SELECT Localidad FROM Domicilio WHERE Sys_PK=" + dom));
            Assert.Equal(2L, Convert.ToInt64(Value("SELECT ICiudad FROM Domicilio WHERE Sys_PK=" + dom)));

            string shown = null;
            On<dlgCliente>(d =>
            {
                // Read before editing, to prove the edit dialog opens with the saved name and
                // city.
                shown = Get<TextBox>(d, "txtNombreFiscal").Text + "|" + Get<ComboBox>(d, "cmbCiudad").Text;
                Set(d, "txtNombreFiscal", "CLIENTE DOS SA DE CV");
                Click(d, "btnAceptar_Click");
            });
            Assert.True(ui.modificarCliente(pk));
            Assert.Equal("CLIENTE DOS SA|Monterrey", shown);
            Assert.Equal("CLIENTE DOS SA DE CV", Value("SELECT NombreFiscal" + w));
            // Editing must update the same address row instead of creating a new one.
            Assert.Equal(dom, Convert.ToInt64(Value("SELECT Domicilio1" + w)));

            Assert.True(ui.eliminarCliente(pk));
            Assert.Equal(0, Count("Cliente WHERE Sys_PK=" + pk));
            // Deleting the customer must also remove its address row.
            Assert.Equal(0, Count("Domicilio WHERE Sys_PK=" + dom));
        }

        [Fact]
        public void Customer_WithoutRfc_IsRefused()
        {
            On<dlgCliente>(d =>
            {
                Set(d, "txtNombreFiscal", "SIN RFC SA");
                // Aceptar without an RFC is refused with a message naming RFC, so Cancelar is
                // needed to close the dialog.
                Click(d, "btnAceptar_Click");
                Click(d, "btnCancelar_Click");
            });
            // A refused add returns 0 and writes no Cliente row.
            Assert.Equal(0L, ui.agregarCliente());
            Assert.Contains(messages, m => m.Contains("RFC"));
            Assert.Equal(0, Count("Cliente"));
        }

        [Fact]
        public void Product_IsAddedWithTheDefaultRate_EditedAndDeleted()
        {
            // The new product must take ImpIVA 11, and with DecNumero 2 the typed 1,234.567 is
            // expected back as 1234.57.
            ui.ImpIVA = 11;
            ui.DecNumero = 2;
            On<dlgProducto>(d =>
            {
                Set(d, "txtDescripcion", "Tornillo");
                Set(d, "txtUnidad", "Pieza");
                Set(d, "txtPrecio", "1,234.567");
                Click(d, "btnAceptar_Click");
            });
            long pk = ui.agregarProducto();
            string w = " FROM Producto WHERE Sys_PK=" + pk;
            Assert.Equal("000001", Value("SELECT Codigo" + w));
            Assert.Equal(1234.57, Convert.ToDouble(Value("SELECT Precio" + w)));
            Assert.Equal(11.0, Convert.ToDouble(Value("SELECT Impuesto1" + w)));

            // Changing ImpIVA before the edit checks that an existing product keeps the 11 it was
            // created with.
            ui.ImpIVA = 16;
            On<dlgProducto>(d =>
            {
                Set(d, "txtPrecio", "99.5");
                Click(d, "btnAceptar_Click");
            });
            Assert.True(ui.modificarProducto(pk));
            Assert.Equal(99.5, Convert.ToDouble(Value("SELECT Precio" + w)));
            Assert.Equal(11.0, Convert.ToDouble(Value("SELECT Impuesto1" + w)));

            Assert.True(ui.eliminarProducto(pk));
            Assert.Equal(0, Count("Producto WHERE Sys_PK=" + pk));
        }

        [Fact]
        public void Block_IsAddedAndEdited_ABlockInUseIsLockedAndNotDeleted()
        {
            bool locked = false, enabled = false;
            On<frmBlockDocumentos>(f =>
            {
                ListView lv = Get<ListView>(f, "lvwBlocks");
                On<dlgBlocks>(d =>
                {
                    Set(d, "txtSerie", "B");
                    Set(d, "txtFolioUltimo", "99999999999999999999");   // beyond Int64
                    // The first Aceptar must be refused with the folio message, which leaves the
                    // dialog open for the second try with 5.
                    Click(d, "btnAceptar_Click");
                    Set(d, "txtFolioUltimo", "5");
                    Click(d, "btnAceptar_Click");
                });
                Click(f, "btnAgregar_Click");
                // Checks that the catalog is enabled once dlgBlocks has closed.
                enabled = f.Enabled;
                Pick(lv, "B");
                // Editing block B raises its last folio from 5 to 9, the value the final query
                // expects.
                On<dlgBlocks>(d => { Set(d, "txtFolioUltimo", "9"); Click(d, "btnAceptar_Click"); });
                Click(f, "btnModificar_Click");
                Pick(lv, "F");
                // Block F is expected to be in use, so its edit dialog must open with Aceptar
                // disabled; it is left through Cancelar.
                On<dlgBlocks>(d => { locked = !Get<Button>(d, "btnAceptar").Enabled; Click(d, "btnCancelar_Click"); });
                Click(f, "btnModificar_Click");
                // F is still selected, so the delete targets it and must be refused with the
                // in-use message.
                Click(f, "btnEliminar_Click");
                f.DialogResult = DialogResult.Cancel;
            });
            ui.CatalogoBlockDocumentos();
            Assert.Equal(9L, Convert.ToInt64(Value("SELECT FUltimo FROM BlockDocumentos WHERE Serie='B' AND Documento=1")));
            Assert.True(locked);
            Assert.True(enabled);
            Assert.Equal(1, Count("BlockDocumentos WHERE Serie='F'"));
            // The exact list and order of messages: the refusal of the oversized folio first, then
            // the refused delete, and no other box.
            Assert.Equal(new[] { "Folio incorrecto. Debe indicar un número mayor o igual a cero", "El block está en uso y no se puede eliminar." }, messages);
        }

        [Fact]
        public void City_IsAdded_ACityInUseIsNotDeleted()
        {
            On<frmCiudades>(f =>
            {
                // One control per level: index 0 lists countries, 1 states and 2 cities, matching
                // the names picked below.
                ListBox[] listas = Get<ListBox[]>(f, "listas");
                Pick(listas[0].Items, i => listas[0].SelectedIndex = i, "México");
                Pick(listas[1].Items, i => listas[1].SelectedIndex = i, "Jalisco");
                Get<TextBox[]>(f, "nombres")[2].Text = "Zapopan";
                // btnAgregar2 is passed as sender, so the handler is expected to act on the third
                // level, where Zapopan was typed.
                Click(f, "btnAgregar_Click", f.Controls["btnAgregar2"]);
                Pick(listas[2].Items, i => listas[2].SelectedIndex = i, "Guadalajara");
                // Guadalajara is expected to be in use, so this delete must be refused and the row
                // must stay.
                Click(f, "btnEliminar_Click", f.Controls["btnEliminar2"]);
                f.DialogResult = DialogResult.Cancel;
            });
            ui.CatalogoCiudades();
            Assert.Equal(14L, Convert.ToInt64(Value("SELECT Estado FROM Ciudad WHERE Nombre='Zapopan'")));
            Assert.Equal(1, Count("Ciudad WHERE Nombre='Guadalajara'"));
            Assert.Equal(new[] { "El registro está en uso y no se puede eliminar." }, messages);
        }

        [Fact]
        public void Currency_IsAdded()
        {
            int listed = 0;
            On<frmDivisas>(f =>
            {
                Set(f, "txtCodigo", "EUR");
                Set(f, "txtNombre", "Euro");
                Click(f, "btnAgregar_Click");
                // Counted while the catalog is still open and after the add, so it checks that the
                // list was refreshed.
                listed = Get<ListView>(f, "lvwDivisas").Items.Count;
                f.DialogResult = DialogResult.Cancel;
            });
            ui.CatalogoDivisas();
            Assert.Equal("Euro", Value("SELECT Nombre FROM Divisa WHERE Codigo='EUR'"));
            Assert.Equal(3, listed);
        }

        [Fact]
        public void Attributes_AreEditedAndShownReadOnly()
        {
            // MetodoDePago and Total are set only on the input, to check that the dialog passes
            // them through unchanged.
            var given = new cMain.structAtributosAdicionales { MetodoDePago = "EFECTIVO", Total = 116m };
            On<dlgAtributosAdicionales>(d =>
            {
                Get<ComboBox>(d, "cmbFormaDePago").Text = "PAGO EN PARCIALIDADES";
                Set(d, "txtNumeroDeCuenta", "1234");
                Click(d, "btnAceptar_Click");
            });
            // The returned struct must carry the dialog's two edits plus the given MetodoDePago
            // and Total, with OK set after Aceptar.
            cMain.structAtributosAdicionales a = ui.Editar_AtributosAdicionales(given);
            Assert.True(a.OK);
            Assert.Equal("PAGO EN PARCIALIDADES", a.FormaDePago);
            Assert.Equal("1234", a.NumeroDeCuenta);
            Assert.Equal("EFECTIVO", a.MetodoDePago);
            Assert.Equal(116m, a.Total);

            bool readOnly = false;
            On<dlgAtributosAdicionales>(d =>
            {
                // Read-only display means the method field cannot be typed into and Aceptar is
                // hidden, so the test leaves through Cancel.
                readOnly = Get<TextBox>(d, "txtMetodoDePago").ReadOnly && !Get<Button>(d, "btnAceptar").Visible;
                d.DialogResult = DialogResult.Cancel;
            });
            ui.Mostrar_AtributosAdicionales(given);
            Assert.True(readOnly);
        }

        private static void Propiedad(Inmueble d)
        {
            // Index 7 is expected to be saved as TipoInmueble 08, as the DOperacion assert shows.
            Get<ComboBox>(d, "cmbTipo").SelectedIndex = 7;
            Set(d, "txtCalle", "Av. Vallarta");
            Set(d, "txtNoExt", "10");
            Set(d, "txtCP", "44100");
            ComboBox c = Get<ComboBox>(d, "cmbEstado");
            Pick(c.Items, i => c.SelectedIndex = i, "Jalisco");
            // Price 1000 is the base of the operation's amounts checked later.
            Set(d, "txtPrecio", "1000");
            Click(d, "btnAceptar_Click");
        }

        private static void Persona(DatosPersona d, string nombre, string rfc)
        {
            Set(d, "txtNombre", nombre);
            Set(d, "txtApePat", "PEREZ");
            Set(d, "txtRFC", rfc);
            Click(d, "btnAceptar_Click");
        }

        /// <summary>The instrument, the property, the seller and the buyer, through Notario's buttons.</summary>
        private static void Capturar(Notario n)
        {
            // The three buttons then open the property, seller and buyer dialogs in turn, so their
            // lambdas must be written before Capturar is called.
            Set(n, "txtInstNotarial", "123");
            Click(n, "btnNuevoConcepto_Click");
            Click(n, "btnAgregarEnajenante_Click");
            Click(n, "btnAgregarAdquiriente_Click");
        }

        [Fact]
        public void NotaryOperation_WithOneProperty_ASellerAndTwoBuyers_IsSaved()
        {
            On<Inmueble>(Propiedad);
            On<DatosEnajenante>(d => Persona(d, "LUIS", "PELL800101AAA"));
            On<DatosAdquiriente>(d =>
            {
                // chkVarios switches the buyer dialog to a grid of several people. Each row fills
                // six cells in column order, with the RFC in the fourth and a percentage in the
                // last; 50 and 50 add up to 100.
                Get<CheckBox>(d, "chkVarios").Checked = true;
                DataGridView g = Get<DataGridView>(d, "dgvPersonas");
                g.Rows.Add("ANA", "RUIZ", "", "RUAA800101AAA", "", "50");
                g.Rows.Add("JUAN", "RUIZ", "", "RUJA800101AAA", "", "50");
                Click(d, "btnAceptar_Click");
            });
            On<Notario>(n =>
            {
                Capturar(n);
                Click(n, "btnGuardar_Click");
            });
            // The operation key is read only after ShowDialog returns.
            var notario = new Notario { connection = cnn };
            notario.ShowDialog();

            long op = notario.datosOperacionPK;
            // No message box may appear during a successful save.
            Assert.Empty(messages);
            Assert.Equal(2, Count("OperacionAdquirientes WHERE FK_Operacion=" + op));
            Assert.Equal(1, Count("OperacionEnajenante WHERE FK_Operacion=" + op));
            Assert.Equal(1, Count("DatosAdquiriente WHERE Nombre='JUAN' AND Porcentaje=50"));
            string w = " FROM DOperacion WHERE FK_Operacion=" + op;
            // Six DOperacion columns are joined with |, so one assert shows every mismatch at
            // once.
            Assert.Equal("08|Av. Vallarta|10|Guadalajara|14|1", string.Join("|", new[] { "TipoInmueble", "Calle", "NoExterior", "Municipio", "Estado", "Pais" }.Select(c => Convert.ToString(Value("SELECT " + c + w)))));
            w = " FROM DatosOperacion WHERE Sys_PK=" + op;
            // 1160 is the 1000 price plus 160 of IVA, which is 16 percent of 1000.
            Assert.Equal(1160.0, Convert.ToDouble(Value("SELECT MontoOperacion" + w)));
            Assert.Equal(160.0, Convert.ToDouble(Value("SELECT IVA" + w)));
        }

        [Fact]
        public void NotaryOperation_SavesTheSellerAndBuyerAsEdited()
        {
            On<Inmueble>(Propiedad);
            On<DatosEnajenante>(d => Persona(d, "LUIS", "PELL800101AAA"));
            On<DatosAdquiriente>(d => Persona(d, "ANA", "RUAA800101AAA"));
            On<Notario>(n =>
            {
                Capturar(n);
                // The edit buttons reopen the seller and buyer dialogs, which this time receive
                // new names and RFCs.
                On<DatosEnajenante>(d => Persona(d, "LUISA", "PELL800101AAB"));
                On<DatosAdquiriente>(d => Persona(d, "ANABEL", "RUAA800101AAB"));
                Click(n, "btnEditarEnajenante_Click");
                Click(n, "btnEditarAdquiriente_Click");
                Click(n, "btnGuardar_Click");
            });
            var notario = new Notario { connection = cnn };
            notario.ShowDialog();

            long op = notario.datosOperacionPK;
            // Joins person and link tables, so a count of 1 means the operation points at the
            // edited row.
            Assert.Equal(1, Count("DatosEnajenante p, OperacionEnajenante o WHERE o.FK_Enajenante=p.Sys_PK AND p.Nombre='LUISA' AND p.RFC='PELL800101AAB' AND o.FK_Operacion=" + op));
            Assert.Equal(1, Count("DatosAdquiriente p, OperacionAdquirientes o WHERE o.FK_Adquiriente=p.Sys_PK AND p.Nombre='ANABEL' AND p.RFC='RUAA800101AAB' AND o.FK_Operacion=" + op));
        }

        [Fact]
        public void NotaryOperation_ThatFailsToSave_StaysOpenAndIsNotReturned()
        {
            new OleDbCommand("DROP TABLE OperacionEnajenante", cnn).ExecuteNonQuery();   // a database error on the last inserts
            On<Inmueble>(Propiedad);
            On<DatosEnajenante>(d => Persona(d, "LUIS", "PELL800101AAA"));
            On<DatosAdquiriente>(d => Persona(d, "ANA", "RUAA800101AAA"));
            bool open = false;
            On<Notario>(n =>
            {
                Capturar(n);
                Click(n, "btnGuardar_Click");
                // Checked right after Guardar: a failed save must leave the form undisposed with
                // no DialogResult, and Cancelar then closes it.
                open = !n.IsDisposed && n.DialogResult == DialogResult.None;
                Click(n, "btnCancelar_Click");
            });
            DialogResult r = new Notario { connection = cnn }.ShowDialog();

            Assert.True(open);
            Assert.NotEqual(DialogResult.OK, r);
            // An error message starting with E: must have been collected.
            Assert.Contains(messages, m => m.StartsWith("E:"));
            // No DatosOperacion row may remain from the inserts that ran before the failure.
            Assert.Equal(0, Count("DatosOperacion"));
        }
    }
}
