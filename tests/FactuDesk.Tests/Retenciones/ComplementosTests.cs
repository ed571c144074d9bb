/*
 * Tests the withholding-certificate complement dialogs of CFDIRetencionesPagos.UI.Complementos and
 * the stamping of dlgRetenciones on copies of the sample company. A dialog is created by type name
 * through reflection with a cMain and a certificate key. It is filled by control name with Poner,
 * saved by invoking its Aceptar handler, and read back with Leer. Each save runs inside Vigilar,
 * whose timer records and closes every modal form that shows. A validation message box therefore
 * comes back as one returned title, while a clean save returns none. The asserts compare those
 * titles with the rows counted directly in the database.
 */
using System;
using System.Collections.Generic;
using System.Data.OleDb;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using CFDIRetencionesPagos.UI;
using Xunit;

namespace FactuDesk.Tests.Retenciones
{
    /// <summary>
    /// The complement dialogs of the withholding certificates: capture, save, reload and the XML node
    /// each one gives; the refusal of an empty required field; the complement asked for on stamping.
    /// </summary>
    public class ComplementosTests
    {
        /// <summary>
        /// Closes every modal form the code opens while <paramref name="accion"/> runs (message boxes,
        /// the complement dialog of capturaComplemento); <paramref name="alAbrir"/> may work a dialog
        /// first. Returns the titles of the forms it closed.
        /// </summary>
        internal static List<string> Vigilar(Action accion, Action<Form> alAbrir = null)
        {
            // A Windows Forms timer ticks only while the UI thread pumps messages, here inside any
            // modal loop the action opens. vistos makes each form handled once even if several
            // ticks see it.
            var cerrados = new List<string>();
            var vistos = new HashSet<Form>();
            var reloj = new Timer { Interval = 50 };
            reloj.Tick += (s, e) =>
            {
                foreach (Form f in Application.OpenForms.Cast<Form>().ToList())
                {
                    // HashSet.Add returns false for a form already seen, so the same dialog is
                    // neither recorded nor closed twice.
                    if (!f.Visible || !f.Modal || !vistos.Add(f)) continue;
                    cerrados.Add(f.GetType().Name + ": " + f.Text);
                    // Only complement dialogs go to alAbrir; message boxes are just recorded and
                    // closed.
                    if (alAbrir != null && f.GetType().Namespace == "CFDIRetencionesPagos.UI.Complementos") alAbrir(f);
                    // alAbrir may already have closed or disposed the dialog through Aceptar, so
                    // Close is called only if it is still open.
                    if (!f.IsDisposed && f.Visible) f.Close();
                }
            };
            reloj.Start();
            // The timer is stopped and disposed even when the action throws, so it cannot close
            // forms of a later test.
            try { accion(); }
            finally { reloj.Stop(); reloj.Dispose(); }
            return cerrados;
        }

        internal static cMain NuevoMain(OleDbConnection cnn)
        {
            // The cMain gets only the connection; no transaction is set here.
            return new cMain { Conexion = cnn };
        }

        /// <summary>Fills a control: a CheckBox with "true"/"false", a ComboBox with "#index", else the text.</summary>
        internal static void Poner(Form dlg, string nombre, string valor)
        {
            // Find with true searches nested containers too; Single throws when the name is
            // missing or used twice, so a wrong control name fails the test.
            Control c = dlg.Controls.Find(nombre, true).Single();
            if (c is CheckBox) ((CheckBox)c).Checked = bool.Parse(valor);
            else if (c is ComboBox) ((ComboBox)c).SelectedIndex = int.Parse(valor.Substring(1));
            else c.Text = valor;
        }

        internal static string Leer(Form dlg, string nombre)
        {
            Control c = dlg.Controls.Find(nombre, true).Single();
            // A CheckBox reads back as "True" or "False", and a ComboBox as its SelectedValue
            // rather than its index, so reloaded values are compared in the same form they were
            // captured.
            if (c is CheckBox) return ((CheckBox)c).Checked.ToString();
            if (c is ComboBox) return Convert.ToString(((ComboBox)c).SelectedValue);
            return c.Text;
        }

        /// <summary>Runs the dialog's Aceptar button handler, as a click does.</summary>
        internal static void Aceptar(Form dlg)
        {
            // The method is found by its name ending, so either capitalisation of "Aceptar" in the
            // handler name matches; Single throws unless exactly one handler matches.
            MethodInfo m = dlg.GetType().GetMethods(BindingFlags.Instance | BindingFlags.NonPublic).Single(x => x.Name.EndsWith("ceptar_Click"));
            m.Invoke(dlg, new object[] { dlg, EventArgs.Empty });
        }

        internal static Form Dialogo(string nombre, cMain main, long pkConstancia)
        {
            // The true argument makes an unknown dialog name throw. Every dialog is built with the
            // same two constructor arguments: the cMain and the certificate key.
            Type t = typeof(cMain).Assembly.GetType("CFDIRetencionesPagos.UI.Complementos." + nombre, true);
            return (Form)Activator.CreateInstance(t, main, pkConstancia);
        }

        /// <summary>
        /// Per dialog: with its first (required) field empty the save is refused with a message and
        /// no row; filled, it saves one row that a new dialog loads back into the same controls, and
        /// the loaded complement writes its SAT node.
        /// </summary>
        [Theory]
        [InlineData("dlgArrendFideicom", "ut_crpc_ArrendFideicom", "<arrendamientoenfideicomiso:Arrendamientoenfideicomiso", "PagProvEfecPorFiduc=\"1500.5\"",
            "PagProvEfectPorFiduc=1500.5", "RendimFideicom=200", "DeduccCorresp=50", "MontTotRet=10", "MontResFiscDistFibras=0", "MontOtrosConceptDistr=5", "DescrMontOtrosConceptDistr=Otros")]
        [InlineData("dlgDividendos", "ut_crpc_Dividendos", "<dividendos:DividOUtil", "MontISRAcredRetMexico=\"300.25\"",
            "MontISRAcredRetMexico=300.25", "MontISRAcredRetExtranjero=0", "CveTipDivOUtil=#1", "TipoSocDistrDiv=#1", "MontDivAcumNal=20", "ProporcionRem=0.5")]
        [InlineData("dlgEnajenacionAcciones", "ut_crpc_EnajenacionAcciones", "<enajenaciondeacciones:EnajenaciondeAcciones", "ContratoIntermediacion=\"CTR-001\"",
            "ContratoIntermediacion=CTR-001", "Ganancia=1000", "Perdida=0")]
        [InlineData("dlgInteresesHipotec", "ut_crpc_InteresesHipotec", "<intereseshipotecarios:Intereseshipotecarios", "CreditoDeInstFinanc=\"SI\"",
            "SaldoInsoluto=250000", "CreditoDeInstFinanc=true", "PropDeducDelCredit=1", "MontTotIntNominalesDevYPag=12000", "MontTotIntRealPagDeduc=9000", "NumContrato=H-77")]
        [InlineData("dlgPagosExtranjeros", "ut_crpc_PagosExtranjeros", "<pagosaextranjeros:NoBeneficiario", "DescripcionConcepto=\"Regalias\"",
            "DescripcionConcepto=Regalias", "EsBenefEfectDelCobro=true", "PaisDeResidParaEfecFisc=#1", "ConceptoPago=#1", "RFC=XAXX010101000", "CURP=XEXX010101HNEXXXA4", "NomDenRazSocB=Acme", "ConceptoPagoR=#0", "DescripcionConceptoR=Servicios")]
        [InlineData("dlgPlanesRetiro", "ut_crpc_PlanesRetiro", "<planesderetiro:Planesderetiro", "MontIntRealesDevengAniooInmAnt=\"120\"",
            "MontTotAportAnioInmAnterior=5000", "SistemaFinanc=true", "MontIntRealesDevengAniooInmAnt=120")]
        [InlineData("dlgPremios", "ut_crpc_Premios", "<premios:Premios", "EntidadFederativa=\"09\"",
            "MontTotPago=10000", "MontTotPagoGrav=8000", "MontTotPagoExent=2000", "EntidadFederativa=#8")]
        [InlineData("dlgIntereses", "ut_crpc_Intereses", "<intereses:Intereses", "RetiroAORESRetInt=\"NO\"",
            "MontIntNominal=1000", "MontIntReal=800", "Perdida=0", "SistFinanciero=true")]
        [InlineData("dlgFideicomNoEmp", "ut_crpc_FideicomNoEmp", "<fideicomisonoempresarial:IntegracIngresos", "Concepto=\"Rentas\"",
            "MontTotEntradasPeriodo=1000", "PartPropAcumDelFideicom=500", "PropDelMontTotIng=0.5", "Concepto=Rentas", "MontTotEgresPeriodo=200", "PartPropDelFideicom=100", "PropDelMontTotDed=0.5", "ConceptoS=Gastos", "MontRetRelPagFideic=50", "DescRetRelPagFideic=ISR")]
        [InlineData("dlgOperConDerivados", "ut_crpc_OperConDerivados", "<operacionesconderivados:Operacionesconderivados", "MontGanAcum=\"750.75\"",
            "MontGanAcum=750.75", "MontPerdDed=0")]
        [InlineData("dlgSectorFinanciero", "ut_crpc_SectorFinanciero", "<sectorfinanciero:SectorFinanciero", "IdFideicom=\"F-123\"",
            "IdFideicom=F-123", "DescripFideicom=Inversion")]
        public void Complemento_SeCapturaGuardaRecargaYDaSuNodo(string dialogo, string tabla, string nodo, string atributo, params string[] campos)
        {
            // Key 7 is the certificate the complement hangs on; the count after reload filters on
            // it as FK_Constancia_Complemento.
            const long pkConstancia = 7;
            using (OleDbConnection cnn = Sample.Open(Sample.NewCompany()))
            {
                cMain main = NuevoMain(cnn);
                // Splitting into at most two parts keeps a value that contains '=' whole. The
                // first pair is the required field, which is left empty for the first save.
                var valores = campos.Select(c => c.Split(new[] { '=' }, 2)).ToList();
                List<string> capturado;

                using (Form dlg = Dialogo(dialogo, main, pkConstancia))
                {
                    foreach (string[] v in valores.Skip(1)) Poner(dlg, v[0], v[1]);
                    // With the required field empty, the save is refused: exactly one message box,
                    // PKComplemento still 0 and no row in the table.
                    List<string> avisos = Vigilar(() => Aceptar(dlg));
                    Assert.Single(avisos);
                    Assert.Equal(0L, (long)((dynamic)dlg).PKComplemento);
                    Assert.Equal(0L, Convert.ToInt64(Sample.Scalar(cnn, "SELECT COUNT(*) FROM " + tabla)));

                    Poner(dlg, valores[0][0], valores[0][1]);
                    // The capture is taken from the controls, not from the input strings. A combo
                    // filled with "#1", for example, reads back as its SelectedValue.
                    capturado = valores.Select(v => v[0] + "=" + Leer(dlg, v[0])).ToList();
                    avisos = Vigilar(() => Aceptar(dlg));
                    Assert.Empty(avisos);
                    // A positive PKComplemento and no message box mean the row was saved.
                    Assert.True((long)((dynamic)dlg).PKComplemento > 0);
                }

                using (Form dlg = Dialogo(dialogo, main, pkConstancia))
                {
                    // A new dialog for the same certificate must load the saved row into the same
                    // control values.
                    Assert.Equal(capturado, valores.Select(v => v[0] + "=" + Leer(dlg, v[0])));
                    Assert.Equal(1L, Convert.ToInt64(Sample.Scalar(cnn, "SELECT COUNT(*) FROM " + tabla + " WHERE FK_Constancia_Complemento = " + pkConstancia)));

                    // The loaded complement writes its XML node. The attribute can differ from the
                    // control name: the control PagProvEfectPorFiduc, filled with 1500.5, gives
                    // PagProvEfecPorFiduc="1500.5".
                    CFDIRetencionesPagos.BL.Complemento complemento = ((dynamic)dlg).Complemento;
                    string xml = complemento.XML();
                    Assert.Contains(nodo, xml);
                    Assert.Contains(atributo, xml);
                }
            }
        }

        /// <summary>
        /// Editing a saved complement: an optional amount cleared is saved as 0, as on insert.
        /// </summary>
        [Theory]
        [InlineData("dlgInteresesHipotec", "MontTotIntNominalesDev", "SaldoInsoluto=1", "PropDeducDelCredit=1", "MontTotIntNominalesDev=4", "MontTotIntNominalesDevYPag=1", "MontTotIntRealPagDeduc=1", "NumContrato=H-1")]
        [InlineData("dlgPlanesRetiro", "MontTotRetiradoAnioInmAnt", "SistemaFinanc=true", "MontTotAportAnioInmAnterior=5", "MontIntRealesDevengAniooInmAnt=6", "MontTotRetiradoAnioInmAnt=7")]
        public void Complemento_EditadoConUnImporteOpcionalEnBlancoLoGuardaEnCero(string dialogo, string campo, params string[] campos)
        {
            using (OleDbConnection cnn = Sample.Open(Sample.NewCompany()))
            {
                cMain main = NuevoMain(cnn);
                // The same certificate key 3 is used three times: the first dialog inserts the
                // row, the second edits it, and the third reads it back.
                using (Form dlg = Dialogo(dialogo, main, 3))
                {
                    // The first save fills every field, including the optional amount that is
                    // cleared next.
                    foreach (string c in campos) Poner(dlg, c.Split('=')[0], c.Split('=')[1]);
                    Assert.Empty(Vigilar(() => Aceptar(dlg)));
                }
                using (Form dlg = Dialogo(dialogo, main, 3))
                {
                    // The optional amount is cleared on the saved row; the edit must still save
                    // without a message box.
                    Poner(dlg, campo, "");
                    Assert.Empty(Vigilar(() => Aceptar(dlg)));
                }
                using (Form dlg = Dialogo(dialogo, main, 3))
                    Assert.Equal("0", Leer(dlg, campo));
            }
        }

        /// <summary>
        /// A certificate of key 14 (dividends, a required complement): stamping it while the dividend
        /// dialog is closed without saving stops before anything is written; captured and saved, the
        /// certificate is marked and the complement comes back for its XML.
        /// </summary>
        /// <summary>
        /// A saved complement accepted again unchanged leaves no transaction open: what is written and
        /// committed after it (the stamp of Save-and-stamp) is kept.
        /// </summary>
        [Fact]
        public void Complemento_AceptadoSinCambiosNoDejaTransaccionAbierta()
        {
            string empresa = Sample.NewCompany();
            using (OleDbConnection cnn = Sample.Open(empresa))
            {
                cMain main = NuevoMain(cnn);
                using (Form dlg = Dialogo("dlgDividendos", main, 7))
                {
                    Poner(dlg, "MontISRAcredRetMexico", "300.25");
                    Poner(dlg, "MontISRAcredRetExtranjero", "0");
                    Assert.Empty(Vigilar(() => Aceptar(dlg)));
                }
                // Accepted again with nothing changed, the dialog must still close cleanly, with
                // no message box.
                using (Form dlg = Dialogo("dlgDividendos", main, 7))
                    Assert.Empty(Vigilar(() => Aceptar(dlg)));

                // The write is made as the stamp of Save-and-stamp is: inside a transaction set on
                // main, committed and then cleared.
                main.Trans = cnn.BeginTransaction();
                main.executeCommand("UPDATE ut_crpc_Dividendos SET MontDivAcumNal = 20;");
                main.Trans.Commit();
                main.Trans = null;
            }
            // A second connection reads the value, so it is found only if the commit took effect
            // in the database file.
            using (OleDbConnection otra = Sample.Open(empresa))
                Assert.Equal(20m, Convert.ToDecimal(Sample.Scalar(otra, "SELECT MontDivAcumNal FROM ut_crpc_Dividendos")));
        }

        [Fact]
        public void Dividendos_SinTipoElegidoPideLosCamposObligatorios()
        {
            using (OleDbConnection cnn = Sample.Open(Sample.NewCompany()))
            using (Form dlg = Dialogo("dlgDividendos", NuevoMain(cnn), 7))
            {
                Poner(dlg, "MontISRAcredRetMexico", "1");
                Poner(dlg, "MontISRAcredRetExtranjero", "0");
                // "#-1" leaves no dividend type chosen. The save is then refused with one message
                // box, and no row is written.
                Poner(dlg, "CveTipDivOUtil", "#-1");
                Assert.Single(Vigilar(() => Aceptar(dlg)));
                Assert.Equal(0L, Convert.ToInt64(Sample.Scalar(cnn, "SELECT COUNT(*) FROM ut_crpc_Dividendos")));
            }
        }

        [Fact]
        public void PagosExtranjeros_ElNombreTecleadoDelBeneficiarioNoSeCorta()
        {
            // The name is 43 characters long; the whole text must come back, so the box has to
            // accept every typed character.
            const string nombre = "COMERCIALIZADORA INTERNACIONAL DEL NORTE SA";
            using (OleDbConnection cnn = Sample.Open(Sample.NewCompany()))
            using (Form dlg = Dialogo("dlgPagosExtranjeros", NuevoMain(cnn), 7))
            {
                // Shown so the text box has a real window handle for the messages below.
                dlg.Show();
                var caja = (TextBox)dlg.Controls.Find("NomDenRazSocB", true).Single();
                MethodInfo wndProc = typeof(TextBoxBase).GetMethod("WndProc", BindingFlags.Instance | BindingFlags.NonPublic);
                foreach (char c in nombre)
                    wndProc.Invoke(caja, new object[] { Message.Create(caja.Handle, 0x0102 /* WM_CHAR */, (IntPtr)c, IntPtr.Zero) });
                Assert.Equal(nombre, caja.Text);
            }
        }

        [Fact]
        public void CapturaComplemento_ObligatorioSinCapturarDetieneElTimbrado()
        {
            using (OleDbConnection cnn = Sample.Open(Sample.NewCompany()))
            {
                // A certificate with retention key '14', which asks for the dividend complement.
                // HasComplemento is left at its default, which reads back as false.
                new OleDbCommand("INSERT INTO ut_ConstanciaRP (Sys_GUID, Block, Folio, FechaEmision, Receptor, CveRetencion, MesIni, MesFin, Ejercicio, montoTotOperacion, montoTotGravado, montoTotExent, montoTotRet) VALUES ('D14', 4, 1, #2020/01/15#, 0, '14', 1, 1, 2020, 100, 100, 0, 10)", cnn).ExecuteNonQuery();
                int pk = Convert.ToInt32(Sample.Scalar(cnn, "SELECT Sys_PK FROM ut_ConstanciaRP WHERE Sys_GUID = 'D14'"));
                cMain main = NuevoMain(cnn);

                using (var dlg = new dlgRetenciones(main, null, pk))
                {
                    bool timbrada = true;
                    // Stamping opens dlgDividendos. Vigilar closes it without saving, so
                    // TimbrarConstancia returns false with the reason in LastError. No dividend
                    // row and no stamp row are written, and HasComplemento stays false.
                    List<string> cerrados = Vigilar(() => timbrada = dlg.TimbrarConstancia(pk));
                    Assert.False(timbrada);
                    Assert.StartsWith("No se capturaron datos complementarios", dlg.LastError);
                    Assert.Contains(cerrados, c => c.StartsWith("dlgDividendos"));
                    Assert.Equal(0L, Convert.ToInt64(Sample.Scalar(cnn, "SELECT COUNT(*) FROM ut_crpc_Dividendos")));
                    Assert.Equal(0L, Convert.ToInt64(Sample.Scalar(cnn, "SELECT COUNT(*) FROM ut_crpc_TimbreFiscalDigital")));
                    Assert.False(Convert.ToBoolean(Sample.Scalar(cnn, "SELECT HasComplemento FROM ut_ConstanciaRP WHERE Sys_PK = " + pk)));

                    MethodInfo captura = typeof(dlgRetenciones).GetMethod("capturaComplemento", BindingFlags.Instance | BindingFlags.NonPublic);
                    bool capturado = false;
                    // This time alAbrir fills the two required amounts and accepts the dialog
                    // while it is open. capturaComplemento then returns true and the certificate
                    // is marked as having its complement.
                    Vigilar(() => capturado = (bool)captura.Invoke(dlg, new object[] { false }), f =>
                    {
                        Poner(f, "MontISRAcredRetMexico", "300.25");
                        Poner(f, "MontISRAcredRetExtranjero", "0");
                        Aceptar(f);
                    });
                    Assert.True(capturado);
                    Assert.True(Convert.ToBoolean(Sample.Scalar(cnn, "SELECT HasComplemento FROM ut_ConstanciaRP WHERE Sys_PK = " + pk)));

                    // obtenerComplemento gives back the saved complement, whose XML carries the
                    // captured amount.
                    var complemento = (CFDIRetencionesPagos.BL.Complemento)typeof(dlgRetenciones).GetMethod("obtenerComplemento", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(dlg, null);
                    Assert.Contains("MontISRAcredRetMexico=\"300.25\"", complemento.XML());
                }
            }
        }
    }
}
