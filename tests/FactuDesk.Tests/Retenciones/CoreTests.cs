/*
 * Tests the withholding-certificate browse window, the capture dialog and the BL document model.
 * Each database test opens a new sample company, adds rows directly with OleDb, and then drives
 * the forms through reflection on their private fields, handlers and methods. Saved header and
 * detail rows are read back as delimited strings for comparison. A timer in Responder answers the
 * confirmation boxes that deletions raise. The last two tests need no database: they build the
 * model in memory and parse the XML it writes.
 */
using System;
using System.Data.OleDb;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using System.Xml;
using CFDIRetencionesPagos.UI;
using Xunit;
using BL = CFDIRetencionesPagos.BL;

namespace FactuDesk.Tests.Retenciones
{
    /// <summary>
    /// The withholding certificates' browse window and capture dialog over the sample company, and the
    /// XML of the document model.
    /// </summary>
    public class CoreTests
    {
        /// <summary>
        /// Reads a private instance field by name. If the name matches no field, GetField returns
        /// null and the call fails with a NullReferenceException instead of a clear message.
        /// </summary>
        private static object Campo(object o, string nombre)
        {
            return o.GetType().GetField(nombre, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(o);
        }

        /// <summary>
        /// Invokes a private instance method by name. An exception thrown inside that method
        /// arrives wrapped in a TargetInvocationException. An overloaded name makes GetMethod throw
        /// because the match is ambiguous.
        /// </summary>
        private static object Llamar(object o, string metodo, params object[] args)
        {
            return o.GetType().GetMethod(metodo, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(o, args);
        }

        /// <summary>
        /// Stands in for a button press by calling the handler directly, with a null sender and
        /// empty event args.
        /// </summary>
        private static void Clic(Form f, string metodo) { Llamar(f, metodo, null, EventArgs.Empty); }

        /// <summary>Runs <paramref name="accion"/> answering every modal form it opens (a MessageBox) with <paramref name="respuesta"/>.</summary>
        private static void Responder(DialogResult respuesta, Action accion)
        {
            // This is a WinForms timer, so its ticks run on the UI thread. They still arrive while
            // a MessageBox is open, because the modal loop keeps pumping messages.
            var reloj = new Timer { Interval = 50 };
            reloj.Tick += (s, e) =>
            {
                // The list is copied first, because closing a form changes OpenForms during the
                // loop. Only visible modal forms are answered. The form under test was opened with
                // Show, so it is not modal and stays open.
                foreach (Form f in Application.OpenForms.Cast<Form>().ToList())
                    if (f.Modal && f.Visible) f.DialogResult = respuesta;
            };
            reloj.Start();
            // The timer is stopped even when the action throws, so no later modal form gets
            // answered by accident.
            try { accion(); }
            finally { reloj.Stop(); reloj.Dispose(); }
        }

        /// <summary>
        /// The customer gets the fixed GUID C1 so it can be looked up again. Every test calls this
        /// once on a fresh company.
        /// </summary>
        private static long NuevoCliente(OleDbConnection cnn)
        {
            new OleDbCommand("INSERT INTO Cliente (Sys_GUID, NombreFiscal, RFC, CURP) VALUES ('C1', 'CLIENTE DE PRUEBA SA', 'XAXX010101000', '')", cnn).ExecuteNonQuery();
            return Convert.ToInt64(Sample.Scalar(cnn, "SELECT Sys_PK FROM Cliente WHERE Sys_GUID = 'C1'"));
        }

        private static long Insertar(OleDbConnection cnn, long cliente, DateTime fecha, int folio)
        {
            // OleDb binds ? placeholders by position and ignores parameter names. The four
            // AddWithValue calls must therefore keep the placeholder order: GUID, folio, date,
            // customer. Block, period and totals are fixed, so only the date changes what the
            // browse filters select.
            var cmd = new OleDbCommand("INSERT INTO ut_ConstanciaRP (Sys_GUID, Block, Folio, FechaEmision, Receptor, CveRetencion, MesIni, MesFin, Ejercicio, montoTotOperacion, montoTotGravado, montoTotExent, montoTotRet) VALUES (?, 4, ?, ?, ?, '01', 1, 1, 2020, 100, 100, 0, 10)", cnn);
            cmd.Parameters.AddWithValue("g", "G" + folio);
            cmd.Parameters.AddWithValue("f", folio);
            cmd.Parameters.AddWithValue("d", fecha);
            cmd.Parameters.AddWithValue("c", cliente);
            cmd.ExecuteNonQuery();
            // The row is found again by its GUID, G plus the folio (folio 3 gives G3). Folios must
            // therefore differ within one test.
            return Convert.ToInt64(Sample.Scalar(cnn, "SELECT Sys_PK FROM ut_ConstanciaRP WHERE Sys_GUID = 'G" + folio + "'"));
        }

        /// <summary>
        /// Returns the Sys_PK of each grid row in display order, so the test can compare exactly
        /// which certificates are listed.
        /// </summary>
        private static long[] Listados(brwCFDIRetYPagos brw)
        {
            var grid = (DataGridView)Campo(brw, "dgvRetyPagos");
            return grid.Rows.Cast<DataGridViewRow>().Select(r => Convert.ToInt64(r.Cells["Sys_PK"].Value)).ToArray();
        }

        [Fact]
        public void ElListadoAbreEnElMesEnCursoFiltraPorMesYAnioYOcultaLaEliminada()
        {
            using (OleDbConnection cnn = Sample.Open(Sample.NewCompany()))
            {
                long cliente = NuevoCliente(cnn);
                // In January, going back one month would also change the year. In that case the
                // date moves forward to February, so otroMes differs from today only in the month.
                // otroAnio keeps the month and goes back one year.
                DateTime hoy = DateTime.Today, otroMes = hoy.AddMonths(hoy.Month == 1 ? 1 : -1), otroAnio = hoy.AddYears(-1);
                long actual = Insertar(cnn, cliente, hoy, 1), delMes = Insertar(cnn, cliente, otroMes, 2), delAnio = Insertar(cnn, cliente, otroAnio, 3);

                using (var brw = new brwCFDIRetYPagos(new cMain { Conexion = cnn }))
                {
                    brw.Show();
                    // On opening, the browse shows only the current month of the current year.
                    Assert.Equal(new[] { actual }, Listados(brw));

                    var lstMes = ((ToolStripComboBox)Campo(brw, "lstMes")).ComboBox;
                    var lstAnio = ((ToolStripComboBox)Campo(brw, "lstAnio")).ComboBox;
                    // Changing the combo's selected value reloads the grid right away. The
                    // assertion reads the grid on the next line without waiting.
                    lstMes.SelectedValue = otroMes.Month;
                    Assert.Equal(new[] { delMes }, Listados(brw));
                    // The month is set back to the current one first, so that only the year
                    // differs and delAnio is the single match.
                    lstMes.SelectedValue = hoy.Month;
                    lstAnio.SelectedValue = otroAnio.Year;
                    Assert.Equal(new[] { delAnio }, Listados(brw));

                    var grid = (DataGridView)Campo(brw, "dgvRetyPagos");
                    // The only listed row is delAnio, so the delete handler acts on it.
                    grid.Rows[0].Selected = true;
                    // Deleting asks for confirmation, and Responder answers Yes.
                    Responder(DialogResult.Yes, () => Clic(brw, "eliminarConstancia_Click"));
                    Assert.Empty(Listados(brw));
                    // The deletion is a mark, not a removal. The row remains with Sys_Deleted
                    // true, and the listing no longer shows it.
                    Assert.Equal(true, Sample.Scalar(cnn, "SELECT Sys_Deleted FROM ut_ConstanciaRP WHERE Sys_PK = " + delAnio));
                }
            }
        }

        /// <summary>Edits the tax of row <paramref name="fila"/> in the grid's combo as a user does, picking item <paramref name="impuesto"/> if given.</summary>
        private static void Editar(DataGridView grid, int fila, int? impuesto)
        {
            // Making the cell current and calling BeginEdit creates the combo editing control.
            // EndEdit then commits whatever it holds. With null, the cell is opened and closed
            // without a choice.
            grid.CurrentCell = grid.Rows[fila].Cells["Impuesto"];
            grid.BeginEdit(true);
            if (impuesto != null) ((ComboBox)grid.EditingControl).SelectedIndex = impuesto.Value;
            grid.EndEdit();
        }

        /// <summary>A new certificate for the customer, captured in the dialog with two withheld taxes (the second picked in the grid) and saved.</summary>
        private static long Capturar(cMain main, long cliente, out string guid)
        {
            // An id of 0 opens the dialog for a new certificate. The edit test passes a saved
            // Sys_PK instead.
            var dlg = new dlgRetenciones(main, null, 0);
            dlg.Show();
            // On a fresh company the first suggested folio is 1.
            Assert.Equal("1", ((TextBox)Campo(dlg, "folioInterno")).Text);
            ((ComboBox)Campo(dlg, "lstTipoRetencion")).SelectedValue = "01";
            // The receiver is set by customer key, without going through any selection window.
            Llamar(dlg, "seleccionarReceptor", cliente);
            ((TextBox)Campo(dlg, "montoTotOperacion")).Text = "1000";
            ((TextBox)Campo(dlg, "montoTotGrav")).Text = "1000";
            ((TextBox)Campo(dlg, "montoTotExent")).Text = "0";
            ((TextBox)Campo(dlg, "montoTotRet")).Text = "150.5";
            var grid = (DataGridView)Campo(dlg, "detalleRetenciones");
            // Cells follow the column order: base, tax code, withheld amount, payment type. The
            // second row is left without a tax, and Editar picks combo item 1 for it, which is
            // saved as 02.
            grid.Rows.Add("1000", "01", "100", "Pago definitivo");
            grid.Rows.Add("1000", null, "50.5", "Pago provisional");
            Editar(grid, 1, 1);
            // The GUID is read before saving because it is the only handle for finding the new row
            // afterwards.
            guid = dlg.GUIDConstancia;
            Clic(dlg, "btnGuardar_Click");
            // A successful save closes and disposes the dialog. Otherwise LastError becomes the
            // assertion message.
            Assert.True(dlg.IsDisposed, dlg.LastError);
            return Convert.ToInt64(Sample.Scalar(main.Conexion, "SELECT Sys_PK FROM ut_ConstanciaRP WHERE Sys_GUID = '" + guid + "'"));
        }

        private static string Encabezado(OleDbConnection cnn, long pk)
        {
            // Columns are read in this fixed order; ReceptorExtrajnero is the column name as the
            // table spells it.
            var r = new OleDbCommand("SELECT Sys_GUID, Block, Folio, FechaEmision, Receptor, ReceptorExtrajnero, CveRetencion, DescRetencion, montoTotOperacion, montoTotGravado, montoTotExent, montoTotRet, MesIni, MesFin, Ejercicio FROM ut_ConstanciaRP WHERE Sys_PK = " + pk, cnn).ExecuteReader();
            Assert.True(r.Read());
            // Builds name=value pairs joined by |, so a Contains check on |Name=value| matches
            // whole fields. Values use the current culture's formatting, so expected text such as
            // 150.5 assumes a period as the decimal separator.
            string s = string.Join("|", Enumerable.Range(0, r.FieldCount).Select(i => r.GetName(i) + "=" + r.GetValue(i)));
            // The reader is closed before returning because the following commands reuse the same
            // connection.
            r.Close();
            return s;
        }

        private static string Detalles(OleDbConnection cnn, long pk)
        {
            // Rows are ordered by Sys_PK so details come back in insertion order. Each one becomes
            // base,tax,amount,type;.
            var r = new OleDbCommand("SELECT BaseRet, Impuesto, montoRet, TipoPagoRet FROM ut_DConstanciaRP WHERE FK_ConstanciaRP_Detalle = " + pk + " ORDER BY Sys_PK", cnn).ExecuteReader();
            string s = "";
            while (r.Read()) s += r.GetValue(0) + "," + r.GetValue(1) + "," + r.GetValue(2) + "," + r.GetValue(3) + ";";
            r.Close();
            return s;
        }

        [Fact]
        public void UnaConstanciaCapturadaSeGuardaConSusDetallesYAvanzaElFolioDeLaSerie()
        {
            using (OleDbConnection cnn = Sample.Open(Sample.NewCompany()))
            {
                var main = new cMain { Conexion = cnn };
                long cliente = NuevoCliente(cnn);
                string guid;
                long pk = Capturar(main, cliente, out guid);

                // The GUID is 32 uppercase hex digits, without hyphens or braces.
                Assert.Matches("^[0-9A-F]{32}$", guid);
                Assert.Equal(1L, Convert.ToInt64(Sample.Scalar(cnn, "SELECT COUNT(*) FROM ut_ConstanciaRP")));
                string encabezado = Encabezado(cnn, pk);
                Assert.Contains("|Block=4|Folio=1|", encabezado);
                Assert.Contains("|Receptor=" + cliente + "|ReceptorExtrajnero=False|CveRetencion=01|", encabezado);
                Assert.Contains("|montoTotOperacion=1000|montoTotGravado=1000|montoTotExent=0|montoTotRet=150.5|", encabezado);
                // The period defaults to the current month for both start and end, in the current
                // year.
                Assert.Contains("|MesIni=" + DateTime.Now.Month + "|MesFin=" + DateTime.Now.Month + "|Ejercicio=" + DateTime.Now.Year, encabezado);
                Assert.Equal(DateTime.Today, Convert.ToDateTime(Sample.Scalar(cnn, "SELECT FechaEmision FROM ut_ConstanciaRP")));
                // The second detail's 02 comes from combo item 1 chosen in Editar.
                Assert.Equal("1000,01,100,Pago definitivo;1000,02,50.5,Pago provisional;", Detalles(cnn, pk));
                // FUltimo for document 4 holds the last folio used, so it reads 1 after the first
                // save.
                Assert.Equal(1L, Convert.ToInt64(Sample.Scalar(cnn, "SELECT FUltimo FROM BlockDocumentos WHERE Documento = 4")));

                // The browse window lists it with its series and receiver.
                using (var brw = new brwCFDIRetYPagos(main))
                {
                    brw.Show();
                    // Single also proves that the grid holds exactly one row.
                    var fila = ((DataGridView)Campo(brw, "dgvRetyPagos")).Rows.Cast<DataGridViewRow>().Single();
                    Assert.Equal("RET", fila.Cells["Serie"].Value);
                    Assert.Equal("CLIENTE DE PRUEBA SA", fila.Cells["Receptor"].Value);
                }
            }
        }

        [Fact]
        public void EditarUnaConstanciaGuardadaCambiaSoloLoQueCambio()
        {
            using (OleDbConnection cnn = Sample.Open(Sample.NewCompany()))
            {
                var main = new cMain { Conexion = cnn };
                string guid;
                long pk = Capturar(main, NuevoCliente(cnn), out guid);
                string antes = Encabezado(cnn, pk);

                // A changed total: only that column changes, the folio counter stays.
                var dlg = new dlgRetenciones(main, null, (int)pk);
                dlg.Show();
                Assert.Equal(guid, dlg.GUIDConstancia);
                Assert.Equal("150.5", ((TextBox)Campo(dlg, "montoTotRet")).Text);
                Assert.Equal(2, ((DataGridView)Campo(dlg, "detalleRetenciones")).Rows.Cast<DataGridViewRow>().Count(r => !r.IsNewRow));
                ((TextBox)Campo(dlg, "montoTotRet")).Text = "160";
                // Opening the tax combo and closing it without a choice must keep the stored 02.
                Editar((DataGridView)Campo(dlg, "detalleRetenciones"), 1, null);
                Clic(dlg, "btnGuardar_Click");
                Assert.True(dlg.IsDisposed, dlg.LastError);
                // The whole header is compared except for the total. GUID, folio, date, receiver
                // and period must stay the same.
                Assert.Equal(antes.Replace("montoTotRet=150.5", "montoTotRet=160"), Encabezado(cnn, pk));
                Assert.Equal("1000,01,100,Pago definitivo;1000,02,50.5,Pago provisional;", Detalles(cnn, pk));
                Assert.Equal(1L, Convert.ToInt64(Sample.Scalar(cnn, "SELECT COUNT(*) FROM ut_ConstanciaRP")));
                // Saving an edit neither adds a row nor uses up another folio.
                Assert.Equal(1L, Convert.ToInt64(Sample.Scalar(cnn, "SELECT FUltimo FROM BlockDocumentos WHERE Documento = 4")));

                // A changed withheld tax alone is saved too, and a deleted one is gone.
                dlg = new dlgRetenciones(main, null, (int)pk);
                dlg.Show();
                var grid = (DataGridView)Campo(dlg, "detalleRetenciones");
                // Only a detail changes here; the header text fields are left as loaded.
                grid.Rows[0].Cells["montoRet"].Value = "110";
                grid.ClearSelection();
                grid.Rows[1].Selected = true;
                // delDetail removes the selected row after confirmation. The saved details then
                // keep only row 0 with its new amount.
                Responder(DialogResult.Yes, () => Clic(dlg, "delDetail_Click"));
                Clic(dlg, "btnGuardar_Click");
                Assert.True(dlg.IsDisposed, dlg.LastError);
                Assert.Equal("1000,01,110,Pago definitivo;", Detalles(cnn, pk));
                Assert.Equal(antes.Replace("montoTotRet=150.5", "montoTotRet=160"), Encabezado(cnn, pk));
            }
        }

        [Fact]
        public void UnListadoQueNoSePuedeCargarSeAvisa()
        {
            using (OleDbConnection cnn = Sample.Open(Sample.NewCompany()))
            {
                // With a table gone that the listing reads from, loading fails. The test expects
                // one of the names Vigilar returns to start with MessageBoxForm, which means the
                // failure is shown in a message box.
                new OleDbCommand("DROP TABLE ut_crpc_TimbreFiscalDigital", cnn).ExecuteNonQuery();
                using (var brw = new brwCFDIRetYPagos(new cMain { Conexion = cnn }))
                    Assert.Contains(ComplementosTests.Vigilar(brw.Show), a => a.StartsWith("MessageBoxForm"));
            }
        }

        [Fact]
        public void UnPrimerGuardadoFallidoSeGuardaAlReintentarConSuFolio()
        {
            using (OleDbConnection cnn = Sample.Open(Sample.NewCompany()))
            using (var dlg = new dlgRetenciones(new cMain { Conexion = cnn }, null, 0))
            {
                long cliente = NuevoCliente(cnn);
                // The trigger aborts every detail insert, so the first save fails when it writes
                // the details.
                new OleDbCommand("CREATE TRIGGER falla BEFORE INSERT ON ut_DConstanciaRP BEGIN SELECT RAISE(ABORT, 'sin detalle'); END;", cnn).ExecuteNonQuery();
                dlg.Show();
                ((ComboBox)Campo(dlg, "lstTipoRetencion")).SelectedValue = "01";
                Llamar(dlg, "seleccionarReceptor", cliente);
                foreach (string caja in new[] { "montoTotOperacion", "montoTotGrav", "montoTotExent", "montoTotRet" })
                    ((TextBox)Campo(dlg, caja)).Text = "1";
                ((DataGridView)Campo(dlg, "detalleRetenciones")).Rows.Add("1", "01", "1", "Pago definitivo");

                // guardarDatos is called directly rather than through the button, so the dialog
                // stays open for the retry.
                Assert.False((bool)Llamar(dlg, "guardarDatos"));
                new OleDbCommand("DROP TRIGGER falla", cnn).ExecuteNonQuery();
                // After the trigger is dropped, the retry succeeds. The counts show that the
                // failed attempt left no extra header, no detail and no consumed folio.
                Assert.True((bool)Llamar(dlg, "guardarDatos"), dlg.LastError);
                Assert.Equal(1L, Convert.ToInt64(Sample.Scalar(cnn, "SELECT COUNT(*) FROM ut_ConstanciaRP")));
                Assert.Equal(1L, Convert.ToInt64(Sample.Scalar(cnn, "SELECT COUNT(*) FROM ut_DConstanciaRP")));
                Assert.Equal(1L, Convert.ToInt64(Sample.Scalar(cnn, "SELECT FUltimo FROM BlockDocumentos WHERE Documento = 4")));
            }
        }

        [Fact]
        public void ValidarRechazaSinReceptorOtroTipoSinTextoYUnDetalleIncompleto()
        {
            using (OleDbConnection cnn = Sample.Open(Sample.NewCompany()))
            using (var dlg = new dlgRetenciones(new cMain { Conexion = cnn }, null, 0))
            {
                long cliente = NuevoCliente(cnn);
                dlg.Show();
                // Validar returns false and sets LastError with the reason.
                Func<bool> validar = () => (bool)Llamar(dlg, "Validar");
                ((ComboBox)Campo(dlg, "lstTipoRetencion")).SelectedValue = "01";
                foreach (string caja in new[] { "montoTotOperacion", "montoTotGrav", "montoTotExent", "montoTotRet" })
                    ((TextBox)Campo(dlg, caja)).Text = "1";

                // All fields except the receiver are filled, so the receiver is the only missing
                // item.
                Assert.False(validar());
                Assert.Contains("receptor", dlg.LastError);

                Llamar(dlg, "seleccionarReceptor", cliente);
                Assert.True(validar());

                ((ComboBox)Campo(dlg, "lstTipoRetencion")).SelectedValue = "25";
                Assert.False(validar());
                Assert.Contains("descripción", dlg.LastError);
                ((TextBox)Campo(dlg, "txtOtroTipo")).Text = "Otro concepto";
                Assert.True(validar());

                var grid = (DataGridView)Campo(dlg, "detalleRetenciones");
                // A detail with an empty withheld amount makes validation fail, and the error
                // names the row with a one-based number.
                grid.Rows.Add("100", "01", "", "Pago definitivo");
                Assert.False(validar());
                Assert.Contains("fila \"1\"", dlg.LastError);
                grid.Rows[0].Cells["montoRet"].Value = "10";
                // A missing payment type is rejected too, and restoring it makes the row valid.
                grid.Rows[0].Cells["TipoPagoRet"].Value = null;
                Assert.False(validar());
                grid.Rows[0].Cells["TipoPagoRet"].Value = "Pago provisional";
                Assert.True(validar());
            }
        }

        [Fact]
        public void ElModeloEscribeLaConstanciaDelSATConSusNodosYComplemento()
        {
            var rp = new BL.Retenciones();
            rp.FolioInt = "RET1";
            rp.CveRetenc = "14";
            rp.FechaExp = new DateTime(2015, 3, 4, 10, 20, 30);
            rp.Emisor.RFCEmisor = "AAA010101AAA";
            rp.Receptor.Nacionalidad = "Nacional";
            rp.Receptor.AgregarReceptor(new BL.Nacional { RFCRecep = "XAXX010101000", NomDenRazSocR = "A & B" });
            rp.Periodo.MesIni = 1;
            rp.Periodo.MesFin = 3;
            rp.Periodo.Ejerc = 2015;
            rp.Totales.montoTotOperacion = 1000m;
            rp.Totales.montoTotRet = 150.5m;
            rp.Totales.AgregarImpuestoRetenido(new BL.ImpRetenidos { Impuesto = "01", montoRet = 100m, TipoPagoRet = "Pago definitivo" });
            rp.Totales.AgregarImpuestoRetenido(new BL.ImpRetenidos { Impuesto = "02", montoRet = 50.5m, TipoPagoRet = "Pago provisional" });
            rp.AgregarComplemento(new BL.Complemento { Id = "Dividendos", Prefix = "dividendos" }, true);

            var xml = new XmlDocument();
            xml.LoadXml(rp.XML());
            XmlElement raiz = xml.DocumentElement;
            const string ns = "http://www.sat.gob.mx/esquemas/retencionpago/1";
            // The root uses the retenciones prefix bound to the namespace checked next.
            Assert.Equal("retenciones:Retenciones", raiz.Name);
            Assert.Equal(ns, raiz.NamespaceURI);
            Assert.Equal("1.0", raiz.GetAttribute("Version"));
            // Only the first 19 characters are compared, so any fraction or offset after the
            // seconds does not matter.
            Assert.Equal("2015-03-04T10:20:30", raiz.GetAttribute("FechaExp").Substring(0, 19));
            // GetAttribute returns an empty string both for a missing attribute and for an empty
            // one, so this holds either way.
            Assert.Equal("", raiz.GetAttribute("DescRetenc"));
            // The children must appear in exactly this order. The cast would fail if any
            // non-element node sat among them.
            Assert.Equal(new[] { "Emisor", "Receptor", "Periodo", "Totales", "Complemento" }, raiz.ChildNodes.Cast<XmlElement>().Select(e => e.LocalName));
            // The ampersand is escaped when written and restored when parsed, so the name
            // round-trips unchanged.
            Assert.Equal("A & B", rp.getElement(raiz, "nacional", true).GetAttribute("NomDenRazSocR"));
            Assert.Equal("1000", rp.getElement(raiz, "Totales", false).GetAttribute("montoTotOperacion"));
            Assert.Equal(new[] { "100", "50.5" }, raiz.GetElementsByTagName("ImpRetenidos", ns).Cast<XmlElement>().Select(e => e.GetAttribute("montoRet")));

            // The boolean changes the lookup. With true the complement node is found. With false
            // the same name gives null, while Totales is still found.
            XmlElement dividendos = rp.getElement(raiz, "dividendos", true);
            Assert.Equal(ns + "/dividendos", dividendos.NamespaceURI);
            Assert.Equal("Complemento", dividendos.ParentNode.LocalName);
            // The complement adds its own namespace and XSD pair at the end of schemaLocation.
            Assert.EndsWith(ns + "/dividendos " + ns + "/dividendos/dividendos.xsd", raiz.GetAttribute("xsi:schemaLocation"));
            Assert.Null(rp.getElement(raiz, "dividendos", false));
        }

        [Fact]
        public void ElModeloEscribeLosNietosYReportaElHijoQueFalla()
        {
            var raiz = new BL.Element { Id = "Raiz" };
            var hijo = new BL.Element { Id = "Hijo" };
            var nieto = new BL.Element { Id = "Nieto" };
            nieto.Attributes["Valor"] = "1";
            // Childs is keyed by name. Here the key equals the child's Id, which is the element
            // name that gets written.
            hijo.Childs.Add(nieto.Id, nieto);
            raiz.Childs.Add(hijo.Id, hijo);
            var xml = new XmlDocument();
            xml.LoadXml(raiz.XML());
            Assert.Equal("1", ((XmlElement)xml.SelectSingleNode("/Raiz/Hijo/Nieto")).GetAttribute("Valor"));

            var sinId = new BL.Element();
            sinId.Attributes["Valor"] = "2";
            // The key is given, but the element itself has no Id.
            hijo.Childs.Add("SinId", sinId);
            // A child without an Id anywhere in the tree makes XML return null. The reason is left
            // in ValidateError on the root.
            Assert.Null(raiz.XML());
            Assert.Contains("El ID del elemento no puede ser nulo.", raiz.ValidateError);
        }
    }
}
