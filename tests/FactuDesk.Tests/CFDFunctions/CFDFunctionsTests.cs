/*
 * Checks CFDFunctions invoice generation, stamping, cancellation and retrieval, the
 * password-hiding command and the tax nodes of the generated XML, each on a fresh sample company
 * database. The constructor gives the company its sample certificate and encrypted key password, a
 * client, two products and sale 1, then wires a MainDePrueba into the generator; xUnit builds a
 * new instance for each test, so no test sees another's rows or files. Each test starts from
 * obtenerFacturaElectronica, may go on to timbrarSeleccionado, cancelarCFDI or recuperarCFDI, and
 * reads results back from ut_CFD through Campo and from the files getCFDFileName names.
 */
using System;
using System.Collections.Generic;
using System.Data.OleDb;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using System.Xml;
using Xunit;

namespace FactuDesk.Tests
{
    /// <summary>
    /// CFDFunctions and dravodor.edicom as the example host wires them, against the stand-in stamping service
    /// (stubs/Services, started by test.sh): the sample company with its certificate set up and a sale of two
    /// products.
    /// </summary>
    public class CFDFunctionsTests : IDisposable
    {
        /// <summary>
        /// Records each message in order instead of showing a box, so the flows run unattended.
        /// Mensajes joins the whole history with " | ", which is why tests clear mensajes before a
        /// step whose message they check with EndsWith or Contains.
        /// </summary>
        private class MainDePrueba : CFDFunctions.cMain
        {
            public readonly List<string> mensajes = new List<string>();
            public override void showMsg(string m, MessageBoxIcon icon) { mensajes.Add(m); }
            public string Mensajes { get { return string.Join(" | ", mensajes); } }
        }

        private string empresa;
        private OleDbConnection cnn;
        private MainDePrueba main;
        private CFDFunctions.cGenCFDI cfdi;

        public CFDFunctionsTests()
        {
            // Each instance gets its own company folder and open connection.
            empresa = Sample.NewCompany();
            cnn = Sample.Open(empresa);
            // Base path of the sample certificate pair without extension; .cer and .key are
            // appended below. The key password is read from the sample's text file and stored
            // encrypted with cHKey under the host's LlaveOculta setting, the same key that is
            // given again to setObjects in the wrong-password test.
            string cer = Path.Combine(empresa, "cer_digital_ejemplo_SAT", "aaa010101aaa_CSD_01");
            string clave = File.ReadAllText(Path.Combine(empresa, "cer_digital_ejemplo_SAT", "Contraseña de Clave Privada.txt")).Trim();
            Sql("UPDATE ut_CFDInfo SET uf_Certificado=?, uf_LLavePrivada=?, uf_PFX=?, uf_Clave=? WHERE Sys_PK=1", cer + ".cer", cer + ".key",
                Path.Combine(Sample.Bin, "FactuDesk", "EJFACTUDESK01", "cer_digital_ejemplo_SAT", "aaa010101aaa_CSD_01.pfx"),
                new HiddenKey.cHKey(Ejemplo.Program.Ajuste("LlaveOculta", "")).Encrypt(clave));
            // Client 1 points to this address through Domicilio1 = 2; both products carry
            // Impuesto1 16, the IVA rate the sales use.
            Sql("INSERT INTO Domicilio (Sys_PK, DirCalle, DirNoExt, Colonia, CPostal, ICiudad) VALUES (2, 'Calle 5', '20', 'Del Valle', '03100', 3)");
            Sql("INSERT INTO Cliente (Sys_PK, NombreFiscal, RFC, Domicilio1) VALUES (1, 'CLIENTE DE PRUEBA SA DE CV', 'XAXX010101000', 2)");
            Sql("INSERT INTO Producto (Sys_PK, Codigo, Descripcion, Unidad, Precio, Impuesto1) VALUES (1, 'P1', 'Producto uno', 'PZA', 100, 16), (2, 'P2', 'Producto dos', 'PZA', 50, 16)");
            Venta(1, 1, 1);
            main = new MainDePrueba();
            Ejemplo.Program.PrepararCFDFunctions(main, cnn, Path.Combine(Sample.Bin, "FactuDesk"));
            cfdi = Ejemplo.Program.CrearGenCFDI(main);
        }

        /// <summary>
        /// Closes the connection opened in the constructor; this method does not remove the company
        /// folder.
        /// </summary>
        public void Dispose() { cnn.Dispose(); }

        private void Sql(string sql, params object[] valores)
        {
            using (OleDbCommand cmd = new OleDbCommand(sql, cnn))
            {
                // OleDb binds ? placeholders by position, so the shared name @p is harmless and
                // the values must come in the order of the ? marks.
                foreach (object v in valores) cmd.Parameters.AddWithValue("@p", v);
                cmd.ExecuteNonQuery();
            }
        }

        /// <summary>A paid invoice (2 x P1 at 100, 1 x P2 at 50, IVA 16%) in the given block.</summary>
        private void Venta(long pk, long block, int folio)
        {
            // Sums for the two lines below: 2 × 100 + 1 × 50 = 250 subtotal, IVA 32 + 8 = 40,
            // total 290 as later asserted. The fixed timestamp also shows up at the start of the
            // original string checked in the first test.
            Sql("INSERT INTO Comprobante (Sys_PK, Documento, Block, Folio, FechaHora, Cliente, Subtotal, Descuentos, Impuesto1, Impuesto2, IEPS, ISH, RetencionISR, RetencionIVA, Status, XMLFormaPago, XMLMetodoPago, IDivisa) " +
                "VALUES (?, 1, ?, ?, ?, 1, 250, 0, 40, 0, 0, 0, 0, 0, 1, 'Pago en una sola exhibición', 'Efectivo', 1)", pk, block, folio, new DateTime(2024, 5, 1, 10, 0, 0));
            Sql("INSERT INTO DComprobante (FKComprobante, IProducto, Cantidad, Unidad, Precio, Impuesto1, RetencionISR, RetencionIVA) VALUES (?, 1, 2, 'PZA', 100, 32, 0, 0), (?, 2, 1, 'PZA', 50, 8, 0, 0)", pk, pk);
        }

        /// <summary>
        /// Returns the raw scalar, so a NULL column comes back as DBNull, as the wrong-password
        /// test checks.
        /// </summary>
        private object Campo(string sql) { return Sample.Scalar(cnn, sql); }

        /// <summary>Generates the CFDI of sale 1 and reads its sealed XML.</summary>
        private XmlDocument Generado()
        {
            // The return value is ignored; callers of this helper only need the sealed .xml it
            // leaves under getCFDFileName(1).
            cfdi.obtenerFacturaElectronica(1);
            XmlDocument doc = new XmlDocument();
            doc.Load(main.getCFDFileName(1) + ".xml");
            return doc;
        }

        private static XmlNamespaceManager Espacios(XmlDocument doc)
        {
            XmlNamespaceManager ns = new XmlNamespaceManager(doc.NameTable);
            ns.AddNamespace("cfdi", "http://www.sat.gob.mx/cfd/3");
            ns.AddNamespace("tfd", "http://www.sat.gob.mx/TimbreFiscalDigital");
            ns.AddNamespace("implocal", "http://www.sat.gob.mx/implocal");
            return ns;
        }

        private static double Num(XmlNode n, string xpath, XmlNamespaceManager ns)
        {
            // Invariant culture keeps the dot as decimal separator whatever the machine's culture;
            // an XPath that matches nothing throws here rather than giving a number.
            return double.Parse(n.SelectSingleNode(xpath, ns).Value, CultureInfo.InvariantCulture);
        }

        [Fact]
        public void ObtenerFacturaElectronicaGuardaElCFDISelladoYConTimbradoAutomaticoLoTimbra()
        {
            // Automatic stamping is still off here (it is switched on further down), so the call
            // gives 0 and its last message reports the pending stamp, while the sealed CFD is
            // still saved.
            Assert.Equal(0L, cfdi.obtenerFacturaElectronica(1));
            Assert.True(main.Mensajes.EndsWith("PENDIENTE TIMBRE FISCAL DIGITAL"), main.Mensajes);
            string archivo = main.getCFDFileName(1) + ".xml";
            // The file is named from series F and folio 1 inside the company's Factura folder,
            // matching the series and folio in the original string.
            Assert.Equal(Path.Combine(empresa, "Factura", "F1.xml"), archivo);
            XmlDocument doc = new XmlDocument();
            doc.Load(archivo);
            Assert.Equal(Campo("SELECT uf_SelloDigital FROM ut_CFD WHERE uf_IVenta=1 AND uf_Tipo=3 AND uf_CFDI_Info=1"), doc.DocumentElement.GetAttribute("sello"));
            Assert.StartsWith("||3.2|F|1|2024-05-01T10:00:00|", (string)Campo("SELECT uf_CadenaOriginal FROM ut_CFD WHERE uf_IVenta=1"));
            // 290 = subtotal 250 + IVA 40 from Venta.
            Assert.Equal(290.0, Num(doc.DocumentElement, "@total", Espacios(doc)));

            // With automatic stamping on, a second sale (folio 2 in block 1) is stamped in the
            // same call, which then returns the new ut_CFD key instead of 0.
            Sql("UPDATE Configuracion SET Valor='1' WHERE Nombre='Timbres.GeneracionAutomatica'");
            Venta(2, 1, 2);
            long pkCFD = cfdi.obtenerFacturaElectronica(2);
            Assert.True(pkCFD > 0, main.Mensajes);
            // A UUID has 36 characters including four hyphens, so 32 hex digits remain.
            Assert.Equal(32, ((string)Campo("SELECT uf_FolioSAT FROM ut_CFD WHERE Sys_PK=" + pkCFD)).Replace("-", "").Length);
            Assert.True(File.Exists(main.getCFDFileName(2) + ".cfdi.xml"));
        }

        [Fact]
        public void TimbrarSeleccionadoGuardaElTimbreYNoTimbraDosVeces()
        {
            cfdi.obtenerFacturaElectronica(1);
            // 1 means the stamp was applied; the stamped copy is written beside the sealed file as
            // .cfdi.xml.
            Assert.Equal(1, cfdi.timbrarSeleccionado(1));
            XmlDocument doc = new XmlDocument();
            doc.Load(main.getCFDFileName(1) + ".cfdi.xml");
            XmlNamespaceManager ns = Espacios(doc);
            XmlElement tfd = (XmlElement)doc.SelectSingleNode("//cfdi:Complemento/tfd:TimbreFiscalDigital", ns);
            Assert.Equal(tfd.GetAttribute("UUID"), Campo("SELECT uf_FolioSAT FROM ut_CFD WHERE uf_IVenta=1"));
            Assert.Equal(tfd.GetAttribute("selloSAT"), Campo("SELECT uf_SelloDigitalSAT FROM ut_CFD WHERE uf_IVenta=1"));
            Assert.Equal(tfd.GetAttribute("noCertificadoSAT"), Campo("SELECT uf_NoCertificadoSAT FROM ut_CFD WHERE uf_IVenta=1"));
            // 43 characters cover the "||1.0|" prefix (6), the 36-character UUID and the closing
            // bar.
            Assert.Equal("||1.0|" + tfd.GetAttribute("UUID") + "|", ((string)Campo("SELECT uf_CadenaOriginalSAT FROM ut_CFD WHERE uf_IVenta=1")).Substring(0, 43));
            byte[] cbb = (byte[])Campo("SELECT uf_CBB FROM ut_CFD WHERE uf_IVenta=1");
            // The stored CBB must be a JPEG: FF D8 is the JPEG start-of-image marker, and more
            // than 100 bytes rules out an empty value.
            Assert.True(cbb.Length > 100 && cbb[0] == 0xFF && cbb[1] == 0xD8);

            main.mensajes.Clear();
            // A second stamp of the same sale is refused with 0 while the UUID is still in ut_CFD.
            Assert.Equal(0, cfdi.timbrarSeleccionado(1));
            Assert.Contains("ya contiene el Timbre Fiscal Digital", main.Mensajes);
            // With the UUID lost from the record, the stamped file still stops a second stamp.
            Sql("UPDATE ut_CFD SET uf_FolioSAT=NULL");
            main.mensajes.Clear();
            Assert.Equal(0, cfdi.timbrarSeleccionado(1));
            Assert.Contains("ya contiene el Timbre Fiscal Digital", main.Mensajes);
        }

        [Fact]
        public void CancelarCFDIGuardaElAcuseYNoCancelaDosVeces()
        {
            cfdi.obtenerFacturaElectronica(1);
            cfdi.timbrarSeleccionado(1);
            string uuid = (string)Campo("SELECT uf_FolioSAT FROM ut_CFD WHERE uf_IVenta=1");
            Assert.True(cfdi.cancelarCFDI(1), main.Mensajes);
            // After a successful cancellation the flag is 1 and the stored acknowledgement carries
            // status 201 for exactly this UUID.
            Assert.Equal(1L, Convert.ToInt64(Campo("SELECT uf_CanceladoSAT FROM ut_CFD WHERE uf_IVenta=1")));
            Assert.Contains("<UUID>" + uuid + "</UUID><EstatusUUID>201</EstatusUUID>", (string)Campo("SELECT uf_AcuseCancelacion FROM ut_CFD WHERE uf_IVenta=1"));

            main.mensajes.Clear();
            // The flag set above makes a second cancellation of the same sale return false with
            // its message.
            Assert.False(cfdi.cancelarCFDI(1));
            Assert.Contains("marcado como cancelado", main.Mensajes);
        }

        [Fact]
        public void RecuperarCFDIDevuelveElCFDITimbradoDelPAC()
        {
            cfdi.obtenerFacturaElectronica(1);
            cfdi.timbrarSeleccionado(1);
            // A failed call first: the status of the later successful ones is their own.
            Assert.Equal("", main.PAC_edicom.recuperarCFDI("AAA", "XAXX010101000", "x"));
            string archivo = Ejemplo.Program.recuperarCFDI(main, 1);
            Assert.NotNull(archivo);
            Assert.Equal(File.ReadAllText(main.getCFDFileName(1) + ".cfdi.xml"), File.ReadAllText(archivo));
            // A success resets both the status and the description left by the failed call above.
            Assert.Equal(0, main.PAC_edicom.cfdiStatus);
            Assert.Equal("", main.PAC_edicom.ErrDesc);

            // The result of this empty-id call is not checked; it only leaves a fresh status
            // before recuperarCFDI2, which is given the issuer RFC, the receiver RFC and the
            // record's Sys_GUID.
            main.PAC_edicom.recuperarCFDI("AAA", "XAXX010101000", "");
            Assert.NotNull(main.PAC_edicom.recuperarCFDI2("AAA010101AAA", "XAXX010101000", (string)Campo("SELECT Sys_GUID FROM ut_CFD WHERE uf_IVenta=1")));
            Assert.Equal(0, main.PAC_edicom.cfdiStatus);
        }

        [Fact]
        public void OcultarClaveDaLaContrasenaQueDecryptStringLee()
        {
            // Main prints the hidden password to the console, so the output is captured and the
            // console restored in finally even if Main throws. The trimmed output must decrypt
            // through main.DecryptString back to the plain text passed in.
            TextWriter consola = Console.Out;
            StringWriter salida = new StringWriter();
            Console.SetOut(salida);
            try { Assert.Equal(0, Ejemplo.Program.Main(new[] { "ocultarClave", "12345678a" })); }
            finally { Console.SetOut(consola); }
            Assert.Equal("12345678a", main.DecryptString(salida.ToString().Trim()));
        }

        [Fact]
        public void LosImpuestosDeLaVentaDanLosTotalesYNodos()
        {
            // IVA 16% on 1000 plus IEPS 80 (IVA 172.80), ISR/IVA withheld per line, a local withholding and a
            // local transfer.
            Sql("UPDATE Comprobante SET Subtotal=1000, Impuesto1=172.8, IEPS=80, RetencionISR=100, RetencionIVA=106.67 WHERE Sys_PK=1");
            // Worked totals: IVA 96 + 64 = 160 on 1000 plus 16% of IEPS 80 = 12.80 gives 172.80;
            // transfers 172.80 + 80 = 252.80; withheld 100 + 106.67 = 206.67; local items -20 + 30
            // = +10; total 1000 + 252.80 - 206.67 + 10 = 1056.13. Line sums match the header: 2 ×
            // 300 + 400 = 1000, ISR 60 + 40 = 100, IVA withheld 64 + 42.67 = 106.67.
            Sql("UPDATE DComprobante SET Cantidad=2, Precio=300, Impuesto1=96, RetencionISR=60, RetencionIVA=64 WHERE IProducto=1");
            Sql("UPDATE DComprobante SET Cantidad=1, Precio=400, Impuesto1=64, RetencionISR=40, RetencionIVA=42.67 WHERE IProducto=2");
            // A negative Importe marks a local withholding and a positive one a local transfer;
            // the withholding appears as a positive 20.00 in the complement.
            Sql("INSERT INTO OtrosImpuestosLocales (FK_Comprobante, Nombre, Tasa, Importe) VALUES (1, 'Cedular', 2, -20), (1, 'Hospedaje', 3, 30)");
            XmlDocument doc = Generado();
            XmlNamespaceManager ns = Espacios(doc);
            XmlElement c = doc.DocumentElement;
            Assert.Equal(1056.13, Num(c, "@total", ns));
            Assert.Equal(1000.0, Num(c, "@subTotal", ns));
            Assert.Equal(206.67, Num(c, "cfdi:Impuestos/@totalImpuestosRetenidos", ns));
            Assert.Equal(252.8, Num(c, "cfdi:Impuestos/@totalImpuestosTrasladados", ns));
            Assert.Equal(100.0, Num(c, "cfdi:Impuestos/cfdi:Retenciones/cfdi:Retencion[@impuesto='ISR']/@importe", ns));
            Assert.Equal(106.67, Num(c, "cfdi:Impuestos/cfdi:Retenciones/cfdi:Retencion[@impuesto='IVA']/@importe", ns));
            Assert.Equal(172.8, Num(c, "cfdi:Impuestos/cfdi:Traslados/cfdi:Traslado[@impuesto='IVA' and @tasa=16]/@importe", ns));
            // IEPS is reported at rate 8, that is 80 on a base of 1000.
            Assert.Equal(80.0, Num(c, "cfdi:Impuestos/cfdi:Traslados/cfdi:Traslado[@impuesto='IEPS' and @tasa=8]/@importe", ns));
            // Only two transfer nodes: the IVA on IEPS is folded into the 16% IVA node rather than
            // getting one of its own.
            Assert.Equal(2, c.SelectNodes("cfdi:Impuestos/cfdi:Traslados/cfdi:Traslado", ns).Count);
            XmlNode local = c.SelectSingleNode("cfdi:Complemento/implocal:ImpuestosLocales", ns);
            Assert.Equal("20.00", local.Attributes["TotaldeRetenciones"].Value);
            Assert.Equal("30.00", local.Attributes["TotaldeTraslados"].Value);
            Assert.Equal("Cedular", local.SelectSingleNode("implocal:RetencionesLocales/@ImpLocRetenido", ns).Value);
            Assert.Equal("20.00", local.SelectSingleNode("implocal:RetencionesLocales/@Importe", ns).Value);
            Assert.Equal("3.00", local.SelectSingleNode("implocal:TrasladosLocales/@TasadeTraslado", ns).Value);
        }

        [Fact]
        public void ElIVADelIEPSNoDependeDelOrdenDeLasTasasYElISHSoloVaEnLosImpuestosLocales()
        {
            // Lines at 16%, 11% and 16% again, with IEPS 80 (IVA 12.80 on it) and ISH 30.
            Sql("INSERT INTO Producto (Sys_PK, Codigo, Descripcion, Unidad, Precio, Impuesto1) VALUES (3, 'P3', 'Producto tres', 'PZA', 100, 11)");
            // Header IVA 183.8 = 172.8 at 16% (96 + 64 + 12.80 on IEPS) + 11 at 11%; subtotal 600
            // + 100 + 400 = 1100.
            Sql("UPDATE Comprobante SET Subtotal=1100, Impuesto1=183.8, IEPS=80, ISH=30 WHERE Sys_PK=1");
            Sql("UPDATE DComprobante SET Cantidad=2, Precio=300, Impuesto1=96 WHERE IProducto=1");
            // The existing P2 line is turned into the 11% P3 line and P2 is inserted again after
            // it, giving the mixed order of rates.
            Sql("UPDATE DComprobante SET IProducto=3, Cantidad=1, Precio=100, Impuesto1=11 WHERE IProducto=2");
            Sql("INSERT INTO DComprobante (FKComprobante, IProducto, Cantidad, Unidad, Precio, Impuesto1, RetencionISR, RetencionIVA) VALUES (1, 2, 1, 'PZA', 400, 64, 0, 0)");
            XmlDocument doc = Generado();
            XmlNamespaceManager ns = Espacios(doc);
            XmlElement c = doc.DocumentElement;
            Assert.Equal(172.8, Num(c, "cfdi:Impuestos/cfdi:Traslados/cfdi:Traslado[@impuesto='IVA' and @tasa=16]/@importe", ns));
            double nodos = 0;
            foreach (XmlNode t in c.SelectNodes("cfdi:Impuestos/cfdi:Traslados/cfdi:Traslado/@importe", ns)) nodos += double.Parse(t.Value, CultureInfo.InvariantCulture);
            // Summing the transfer nodes must give the declared total, which holds only if ISH 30
            // stays out of them; rounding removes the error of adding doubles.
            Assert.Equal(Math.Round(nodos, 2), Num(c, "cfdi:Impuestos/@totalImpuestosTrasladados", ns));
            Assert.Equal("30.00", c.SelectSingleNode("cfdi:Complemento/implocal:ImpuestosLocales/implocal:TrasladosLocales[@ImpLocTrasladado='ISH']/@Importe", ns).Value);
        }

        [Fact]
        public void SeRechazaUnDocumentoFueraDeBlockCFDIOConCFDYUnaCuentaDePACIncorrecta()
        {
            // Block 9 has uf_CFDI_Info 0, so a sale in it is refused and no ut_CFD row is written.
            Sql("INSERT INTO BlockDocumentos (Sys_PK, Documento, Serie, FUltimo, uf_CFDI_Info) VALUES (9, 1, 'B', 0, 0)");
            Venta(2, 9, 1);
            Assert.Equal(0L, cfdi.obtenerFacturaElectronica(2));
            Assert.Contains("no pertenece a un block de documentos para generación de CFDI", main.Mensajes);
            Assert.Equal(0L, Convert.ToInt64(Campo("SELECT COUNT(*) FROM ut_CFD")));

            cfdi.obtenerFacturaElectronica(1);
            main.mensajes.Clear();
            // Generating sale 1 a second time is refused with 0.
            Assert.Equal(0L, cfdi.obtenerFacturaElectronica(1));
            Assert.Contains("ya existe un CFD para este documento", main.Mensajes);

            Sql("UPDATE Configuracion SET Valor='otra' WHERE Nombre='PAC.Password'");
            // setObjects is called again with the same connection, resource path and key so the
            // changed PAC.Password is used for the next stamp.
            main.setObjects(cnn, main.rootResourcePath, Ejemplo.Program.Ajuste("LlaveOculta", ""));
            main.mensajes.Clear();
            Assert.Equal(0, cfdi.timbrarSeleccionado(1));
            Assert.Contains("Contraseña incorrecta", main.Mensajes);
            // A refused stamp leaves uf_FolioSAT NULL, which Campo returns as DBNull.
            Assert.True(Convert.IsDBNull(Campo("SELECT uf_FolioSAT FROM ut_CFD WHERE uf_IVenta=1")));
        }

        [Fact]
        public void UnaVentaConOperacionNotarialLlevaElComplementoDeNotarios()
        {
            // Operation 1 links one transferor and one acquirer through the join tables and has
            // one property row; setting FK_Operacion on every Comprobante (only sale 1 exists)
            // ties the sale to it.
            Sql("INSERT INTO DatosOperacion (Sys_PK, NumeroInstrumentoNotarial, FechaInstNotarial, MontoOperacion, Subtotal, IVA) VALUES (1, 7, '2024-05-01 00:00:00', 290, 250, 40)");
            Sql("INSERT INTO DatosEnajenante (Sys_PK, Nombre, ApellidoPaterno, RFC, CURP) VALUES (1, 'ANA', 'PEREZ', 'XAXX010101000', 'PEXA800101MDFRXN09')");
            Sql("INSERT INTO OperacionEnajenante (FK_Operacion, FK_Enajenante) VALUES (1, 1)");
            Sql("INSERT INTO DatosAdquiriente (Sys_PK, Nombre, ApellidoPaterno, RFC, CURP) VALUES (1, 'LUIS', 'DIAZ', 'XAXX010101000', 'DILU800101HDFZXS09')");
            Sql("INSERT INTO OperacionAdquirientes (FK_Operacion, FK_Adquiriente) VALUES (1, 1)");
            Sql("INSERT INTO DOperacion (TipoInmueble, Calle, Municipio, Estado, Pais, CodigoPostal, FK_Operacion) VALUES ('01', 'Calle 5', 'Benito Juárez', 1, 1, '03100', 1)");
            Sql("UPDATE Comprobante SET FK_Operacion=1");
            XmlDocument doc = Generado();
            XmlNamespaceManager ns = Espacios(doc);
            ns.AddNamespace("np", "http://www.sat.gob.mx/notariospublicos");
            // The notarios complement must carry the names from DatosEnajenante and
            // DatosAdquiriente.
            Assert.Equal("ANA", doc.SelectSingleNode("//np:DatosEnajenante/np:DatosUnEnajenante/@Nombre", ns).Value);
            Assert.Equal("LUIS", doc.SelectSingleNode("//np:DatosAdquiriente/np:DatosUnAdquiriente/@Nombre", ns).Value);
        }
    }
}
