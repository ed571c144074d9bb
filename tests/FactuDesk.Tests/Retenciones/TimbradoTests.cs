/*
 * Drives withholding certificates end to end through dlgRetenciones, the browse window and cMain,
 * then checks the rows, XML, PDF and mail files they leave behind. The constructor points the
 * company's CFD settings at the sample certificate and stores its password encrypted with Llave.
 * It hands the same Llave to cMain and inserts the client that Constancia later picks by
 * MAX(Sys_PK). Constancia captures and saves one certificate, Timbrada also stamps it through
 * cMain, and Barra opens the browse window on it and fires a toolbar handler by reflection. A 100
 * ms timer runs for the whole test and clears message boxes and DialogForm windows, so a job that
 * shows one does not wait on it.
 */
using System;
using System.Collections.Generic;
using System.Data.OleDb;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using CFDIRetencionesPagos.UI;
using Xunit;

namespace FactuDesk.Tests
{
    /// <summary>
    /// Stamping, cancelling, PDF, e-mail and export of withholding certificates from the browse
    /// window's toolbar and Save-and-stamp in dlgRetenciones, against the stand-in services
    /// (stubs/Services: the stamping service and the SMTP sink; settings in App.config).
    /// </summary>
    public class TimbradoTests : IDisposable
    {
        /// <summary>
        /// One key serves both the encryption of uf_Clave, here and in the wrong-password test, and
        /// main.LlaveOculta, so all of them use the same value.
        /// </summary>
        private const string Llave = "llave de prueba";
        private readonly string company = Sample.NewCompany();
        private readonly OleDbConnection cnn;
        private readonly cMain main;
        private readonly List<string> mensajes = new List<string>();
        /// <summary>
        /// The interval is in milliseconds. A System.Windows.Forms.Timer ticks on the UI thread, so
        /// it keeps firing while a modal dialog runs its own message loop.
        /// </summary>
        private readonly Timer cerrador = new Timer { Interval = 100 };

        public TimbradoTests()
        {
            cnn = Sample.Open(company);
            // The base path ends in a dot so the next line can append cer and key to build both
            // file names.
            string cer = Path.Combine(company, "cer_digital_ejemplo_SAT", "aaa010101aaa_CSD_01.");
            // OleDb parameters are positional: the values fill the three ? marks in order, which
            // are the certificate, the private key, then the password encrypted with Llave.
            Exec("UPDATE ut_CFDInfo SET uf_Certificado = ?, uf_LLavePrivada = ?, uf_Clave = ? WHERE Sys_PK = 1", cer + "cer", cer + "key", new HiddenKey.cHKey(Llave).Encrypt("12345678a"));
            Exec("UPDATE Emisor SET eMail = ?", "empresa@ejemplo.mx");
            Exec("INSERT INTO Cliente (NombreFiscal, RFC, eMail) VALUES (?, ?, ?)", "CLIENTE DE PRUEBA", "XAXX010101000", "cliente@ejemplo.mx");
            main = new cMain { Conexion = cnn };
            main.LlaveOculta = Llave;
            // Closes every message box and folder dialog that a job shows, keeping the message.
            cerrador.Tick += (s, e) =>
            {
                // ToList copies OpenForms first, because closing a form changes that collection
                // and enumerating it directly would throw.
                foreach (Form f in Application.OpenForms.Cast<Form>().ToList())
                {
                    // The text comes from the private msgbox_text field; if that field is absent,
                    // GetField returns null and the tick throws.
                    if (f.GetType().Name == "MessageBoxForm")
                        mensajes.Add((string)f.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(f));
                    else if (f.GetType().Name != "DialogForm")
                        continue;
                    // Only message boxes and DialogForm windows reach this point; any other form,
                    // such as the dialog or browse window the test drives, was skipped by
                    // continue. Setting DialogResult before Close makes a modal caller see OK.
                    f.DialogResult = DialogResult.OK;
                    f.Close();
                }
            };
            cerrador.Start();
        }

        public void Dispose()
        {
            // Disposing the timer first stops the ticks before the connection closes.
            cerrador.Dispose();
            cnn.Close();
        }

        private void Exec(string sql, params object[] valores)
        {
            using (var cmd = new OleDbCommand(sql, cnn))
            {
                // Every parameter is named p, and OleDb binds by position, so only the order of
                // valores matters.
                foreach (object v in valores) cmd.Parameters.Add(new OleDbParameter("p", v));
                cmd.ExecuteNonQuery();
            }
        }

        private object Valor(string sql) { return Sample.Scalar(cnn, sql); }

        private static T Campo<T>(object o, string nombre)
        {
            // Reads a non-public instance field. A name that does not exist makes GetField return
            // null, and this line then throws NullReferenceException.
            return (T)o.GetType().GetField(nombre, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(o);
        }

        private static object Llamar(object o, string metodo, params object[] args)
        {
            // Exceptions thrown inside the invoked method arrive wrapped in
            // TargetInvocationException.
            return o.GetType().GetMethod(metodo, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(o, args);
        }

        /// <summary>A certificate of key 01 for the sample client, captured in dlgRetenciones and saved (and stamped); <paramref name="despues"/> may work the dialog after.</summary>
        private int Constancia(bool timbrar, out bool resultado, Action<dlgRetenciones> despues = null)
        {
            // The dialog is shown modeless so the test can set its controls and call
            // generarConstancia directly. The using block disposes it only after despues has run.
            using (dlgRetenciones dlg = new dlgRetenciones(main, null, 0))
            {
                dlg.Show();
                Campo<ComboBox>(dlg, "lstTipoRetencion").SelectedValue = "01";
                Campo<ComboBox>(dlg, "periodoMesInicial").SelectedValue = 1;
                // The period runs from January to the current month of the current year, which is
                // why the PDF test looks for Periodo: Enero a.
                Campo<ComboBox>(dlg, "periodoMesFinal").SelectedValue = DateTime.Now.Month;
                Campo<ComboBox>(dlg, "periodoEjercicioFiscal").SelectedValue = DateTime.Now.Year;
                // The totals agree with each other and with the single detail row below: 1000
                // operated, all of it taxed, none exempt, and 100 withheld.
                Campo<TextBox>(dlg, "montoTotOperacion").Text = "1000.00";
                Campo<TextBox>(dlg, "montoTotGrav").Text = "1000.00";
                Campo<TextBox>(dlg, "montoTotExent").Text = "0.00";
                Campo<TextBox>(dlg, "montoTotRet").Text = "100.00";
                // PKReceptor is set directly instead of through a client search, taking the client
                // the constructor inserted last.
                dlg.GetType().GetField("PKReceptor", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(dlg, Convert.ToInt64(Valor("SELECT MAX(Sys_PK) FROM Cliente")));
                DataGridView grid = Campo<DataGridView>(dlg, "detalleRetenciones");
                var tipoPago = (DataGridViewComboBoxColumn)grid.Columns["TipoPagoRet"];
                grid.Rows.Add();
                grid.Rows[0].Cells["BaseRet"].Value = "1000.00";
                grid.Rows[0].Cells["Impuesto"].Value = "01";
                grid.Rows[0].Cells["montoRet"].Value = "100.00";
                // Takes the first item of the column's list when it has one; otherwise the literal
                // text is written into the cell.
                grid.Rows[0].Cells["TipoPagoRet"].Value = tipoPago.Items.Count > 0 ? tipoPago.Items[0] : "Pago definitivo";
                // timbrar decides whether the save also stamps. The bool result goes back through
                // resultado instead of being asserted here, so callers can also test a save that
                // fails.
                resultado = (bool)Llamar(dlg, "generarConstancia", timbrar);
                if (despues != null) despues(dlg);
                // Sys_PK is read after saving, while the dialog is not yet disposed, and narrowed
                // from long to int for the SQL helpers.
                return Convert.ToInt32(Campo<long>(dlg, "Sys_PK"));
            }
        }

        private int Timbrada()
        {
            bool ok;
            // Here the dialog only saves and stamping goes through cMain. The collected messages
            // and LastError become the failure text of each assert.
            int pk = Constancia(false, out ok);
            Assert.True(ok, string.Join(" | ", mensajes));
            Assert.True(main.timbrarRetenciones(pk), main.LastError);
            return pk;
        }

        /// <summary>The browse window on the current month with the certificate selected; runs a toolbar handler.</summary>
        private brwCFDIRetYPagos Barra(int pk, string boton)
        {
            var brw = new brwCFDIRetYPagos(main);
            brw.Show();
            // DoEvents lets pending load messages run so the grid is filled before it is searched.
            Application.DoEvents();
            DataGridView grid = Campo<DataGridView>(brw, "dgvRetyPagos");
            // First throws if the certificate's row is not listed, which fails the test before any
            // handler runs.
            grid.Rows.Cast<DataGridViewRow>().First(r => Convert.ToInt32(r.Cells["Sys_PK"].Value) == pk).Selected = true;
            // A null boton only selects the row, for the test that clicks a grid cell instead.
            // Otherwise the handler gets the window as sender and empty EventArgs.
            if (boton != null) Llamar(brw, boton, brw, EventArgs.Empty);
            return brw;
        }

        /// <summary>
        /// The stored path uses backslashes; swapping them for the platform separator lets the File
        /// calls find it where the separator differs.
        /// </summary>
        private string CFDPath(int pk) { return Valor("SELECT CFDPath FROM ut_ConstanciaRP WHERE Sys_PK = " + pk).ToString().Replace('\\', Path.DirectorySeparatorChar); }
        /// <summary>
        /// Counts stamp rows tied to the certificate. The tests expect 1 after a stamp and 0 after
        /// a failed one.
        /// </summary>
        private long Timbres(int pk) { return Convert.ToInt64(Valor("SELECT COUNT(*) FROM ut_crpc_TimbreFiscalDigital WHERE FK_Constancia_Complemento = " + pk)); }

        [Fact]
        public void GuardarYTimbrar_en_el_dialogo_registra_el_timbre()
        {
            bool ok;
            int pk = Constancia(true, out ok);

            Assert.True(ok, string.Join(" | ", mensajes));
            Assert.Equal(1, Timbres(pk));
            string uuid = Valor("SELECT UUID FROM ut_crpc_TimbreFiscalDigital WHERE FK_Constancia_Complemento = " + pk).ToString();
            // The UUID recorded in the database must be the one written into the saved XML.
            Assert.Contains("UUID=\"" + uuid + "\"", File.ReadAllText(CFDPath(pk)));
            // Jet stores true as -1, so multiplying each flag by -1 and adding gives 2 only when
            // HasTFD and HasCFD are both set.
            Assert.Equal(2, Convert.ToInt32(Valor("SELECT (HasTFD * -1) + (HasCFD * -1) FROM ut_ConstanciaRP WHERE Sys_PK = " + pk)));
            Assert.StartsWith("||1.0|", Valor("SELECT CadenaOriginal FROM ut_ConstanciaRP WHERE Sys_PK = " + pk).ToString());
        }

        [Fact]
        public void Un_timbre_que_no_se_registra_y_un_guardado_fallido_conservan_el_XML_timbrado()
        {
            // The trigger aborts every insert into the stamp table, so the stamp is obtained but
            // its row can never be written.
            Exec("CREATE TRIGGER sinRegistro BEFORE INSERT ON ut_crpc_TimbreFiscalDigital BEGIN SELECT RAISE(ABORT, 'sin registro'); END;");
            bool ok;
            string xml = null;
            Constancia(true, out ok, dlg =>
            {
                // The path is captured before the second save, because that save is meant to fail
                // and the XML on disk is what must survive it.
                xml = Campo<string>(dlg, "CFDFilePath").Replace('\\', Path.DirectorySeparatorChar);
                // Clearing the withheld total makes the second, non-stamping save fail.
                Campo<TextBox>(dlg, "montoTotRet").Text = "";
                Assert.False((bool)Llamar(dlg, "generarConstancia", false));
            });

            Assert.False(ok);
            Assert.Contains("TimbreFiscalDigital", File.ReadAllText(xml));
        }

        [Fact]
        public void Timbrar_desde_la_barra_y_una_timbrada_no_se_timbra_otra_vez()
        {
            bool ok;
            int pk = Constancia(false, out ok);
            Assert.True(ok, string.Join(" | ", mensajes));

            using (var brw = Barra(pk, "timbrarConstancia_Click"))
            {
                Assert.Equal(1, Timbres(pk));
                var xml = new System.Xml.XmlDocument();
                xml.Load(CFDPath(pk));
                // Each detail row of the certificate must appear as one ImpRetenidos element in
                // the Retenciones namespace of the stamped XML.
                Assert.Equal(Convert.ToInt32(Valor("SELECT COUNT(*) FROM ut_DConstanciaRP WHERE FK_ConstanciaRP_Detalle = " + pk)), xml.GetElementsByTagName("ImpRetenidos", CFDIRetencionesPagos.BL.Retenciones.Namespace).Count);
                brw.Close();
            }
            // A second stamp of the same certificate must add no row and must report that it is
            // already stamped; the timer keeps that message.
            using (var brw = Barra(pk, "timbrarConstancia_Click")) brw.Close();

            Assert.Equal(1, Timbres(pk));
            Assert.Contains(mensajes, m => m.Contains("ya se encuentra timbrada"));
        }

        [Fact]
        public void Cancelar_marca_el_timbre_y_reporta_la_no_timbrada_y_el_rechazo()
        {
            bool ok;
            int borrador = Constancia(false, out ok);
            // A saved but unstamped certificate must be refused, with the reason in LastError.
            Assert.False(main.cancelarRetenciones(borrador));
            Assert.Contains("no ha sido timbrada", main.LastError);

            int pk = Timbrada();
            using (var brw = Barra(pk, "cancelarConstancia_Click")) brw.Close();
            // Cancelling from the toolbar must flag the stamp row and record a cancellation date.
            Assert.True(Convert.ToBoolean(Valor("SELECT Cancelado FROM ut_crpc_TimbreFiscalDigital WHERE FK_Constancia_Complemento = " + pk)));
            Assert.IsType<DateTime>(Convert.ToDateTime(Valor("SELECT FechaCancelacion FROM ut_crpc_TimbreFiscalDigital WHERE FK_Constancia_Complemento = " + pk)));

            // A second cancel of the same certificate is refused.
            Assert.False(main.cancelarRetenciones(pk));
            Assert.Contains("ya fue cancelado", main.LastError);
        }

        [Fact]
        public void PDF_desde_la_columna_del_CFD_se_escribe_junto_al_XML()
        {
            int pk = Timbrada();
            using (var brw = Barra(pk, null))
            {
                DataGridView grid = Campo<DataGridView>(brw, "dgvRetyPagos");
                int col = Campo<DataGridViewColumn>(brw, "openCFD").Index;
                // Clicking the openCFD cell of the selected row is what writes the PDF. Its column
                // index is read from the field, not assumed.
                Llamar(brw, "dgvRetyPagos_CellContentClick", grid, new DataGridViewCellEventArgs(col, grid.SelectedRows[0].Index));
                brw.Close();
            }
            string pdf = Path.ChangeExtension(CFDPath(pk), "pdf");
            Assert.True(File.Exists(pdf), main.LastError);
            // A PDF file starts with the %PDF header, and literal text strings in it are wrapped
            // in parentheses, which is why the period text is searched with a leading parenthesis.
            Assert.StartsWith("%PDF", File.ReadAllText(pdf));
            Assert.Contains("(Periodo: Enero a ", File.ReadAllText(pdf));
        }

        [Fact]
        public void EnviarCorreo_entrega_el_XML_y_el_PDF_al_receptor()
        {
            int pk = Timbrada();
            string buzon = Path.Combine(Path.GetTempPath(), "FactuDesk.Correo");
            // The files already in the mail folder are listed first, so only the message this test
            // sends is counted even if earlier runs left files there.
            var antes = Directory.Exists(buzon) ? Directory.GetFiles(buzon).ToList() : new List<string>();

            using (var brw = Barra(pk, "enviarCorreo_Click")) brw.Close();

            string[] nuevos = Directory.GetFiles(buzon).Except(antes).ToArray();
            // Exactly one new file must appear, and it must name the recipient and both
            // attachments.
            Assert.True(nuevos.Length == 1, main.LastError);
            string correo = File.ReadAllText(nuevos[0]);
            Assert.Contains("cliente@ejemplo.mx", correo);
            Assert.Contains(Path.GetFileName(CFDPath(pk)), correo);
            Assert.Contains(Path.GetFileName(Path.ChangeExtension(CFDPath(pk), "pdf")), correo);
        }

        [Fact]
        public void Exportar_copia_el_XML_y_el_PDF_a_la_carpeta_elegida()
        {
            int pk = Timbrada();
            // The folder is new for each run, so File.Exists proves that this export wrote the
            // files.
            main.CarpetaExportacion = Sample.TempFolder();

            using (var brw = Barra(pk, "exportarConstancia_Click")) brw.Close();

            string xml = Path.GetFileName(CFDPath(pk));
            Assert.True(File.Exists(Path.Combine(main.CarpetaExportacion, xml)), main.LastError);
            Assert.True(File.Exists(Path.Combine(main.CarpetaExportacion, Path.ChangeExtension(xml, "pdf"))));
        }

        [Fact]
        public void Timbrar_con_la_contrasena_equivocada_falla_sin_dejar_timbre()
        {
            bool ok;
            int pk = Constancia(false, out ok);
            // The certificate was saved with the right password; replacing uf_Clave only now means
            // just the stamping step sees the wrong one.
            Exec("UPDATE ut_CFDInfo SET uf_Clave = ? WHERE Sys_PK = 1", new HiddenKey.cHKey(Llave).Encrypt("otra"));

            Assert.False(main.timbrarRetenciones(pk));
            Assert.False(string.IsNullOrEmpty(main.LastError));
            Assert.Equal(0, Timbres(pk));
            // IIF turns the Jet boolean into 0 or 1, and 0 means the certificate was not marked as
            // stamped.
            Assert.Equal(0, Convert.ToInt32(Valor("SELECT IIF(HasTFD, 1, 0) FROM ut_ConstanciaRP WHERE Sys_PK = " + pk)));
        }
    }
}
