/*
 * Exercises the CFD viewer (frmMain and its dlgDetalles) and the geCFD classes on one stamped CFDI
 * 3.2 held in Factura. The tests read it into cCFDI and write it back out. They build the SAT
 * original strings with the XSLT files under the test bin folder, seal it with the sample key,
 * check the seal against the sample certificate, and read the fiscal stamp. Each test writes its
 * XML to its own temp folder through Write. The class derives from FormTests, so the details
 * dialog opened by the viewer is worked by a handler registered with On. FormTests' Dispose fails
 * the test if that handler threw or left the dialog open.
 */
using System;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Windows.Forms;
using CFDViewer;
using geCFD;
using Xunit;

namespace FactuDesk.Tests
{
    public class GeCFDTests : FormTests
    {
        /// <summary>
        /// Both paths rest on the test bin folder; Cer has no extension, and the tests add ".key"
        /// or ".cer" to it.
        /// </summary>
        private static readonly string Xslt = Path.Combine(Sample.Bin, "FactuDesk", "CFDI", "xslt");
        private static readonly string Cer = Path.Combine(Sample.Bin, "FactuDesk", "EJFACTUDESK01", "cer_digital_ejemplo_SAT", "aaa010101aaa_CSD_01");

        // A stamped CFDI 3.2 as a user would have it: two concepts, IVA transferred, ISR and IVA
        // withheld, the implocal and notariospublicos complements of CFDFunctions and the stamp.
        private const string Factura = @"<?xml version=""1.0"" encoding=""UTF-8""?>
<cfdi:Comprobante xmlns:cfdi=""http://www.sat.gob.mx/cfd/3"" xmlns:xsi=""http://www.w3.org/2001/XMLSchema-instance"" xmlns:implocal=""http://www.sat.gob.mx/implocal"" xmlns:notariospublicos=""http://www.sat.gob.mx/notariospublicos"" xmlns:tfd=""http://www.sat.gob.mx/TimbreFiscalDigital"" version=""3.2"" serie=""A"" folio=""17"" fecha=""2014-03-05T10:20:30"" sello="""" formaDePago=""PAGO EN UNA SOLA EXHIBICION"" noCertificado=""30001000000500003416"" certificado="""" subTotal=""1500.00"" descuento=""100.00"" total=""1475.00"" tipoDeComprobante=""ingreso"" metodoDePago=""EFECTIVO"" LugarExpedicion=""Monterrey, Nuevo León"">
  <cfdi:Emisor rfc=""AAA010101AAA"" nombre=""EMPRESA DE EJEMPLO SA DE CV"">
    <cfdi:DomicilioFiscal calle=""Av. Juárez"" noExterior=""100"" colonia=""Centro"" municipio=""Monterrey"" estado=""Nuevo León"" pais=""México"" codigoPostal=""64000""/>
    <cfdi:RegimenFiscal Regimen=""General de Ley""/>
  </cfdi:Emisor>
  <cfdi:Receptor rfc=""XAXX010101000"" nombre=""CLIENTE DE PRUEBA""><cfdi:Domicilio pais=""México""/></cfdi:Receptor>
  <cfdi:Conceptos>
    <cfdi:Concepto cantidad=""2"" unidad=""PZA"" noIdentificacion=""000123"" descripcion=""Escritorio"" valorUnitario=""500.00"" importe=""1000.00""/>
    <cfdi:Concepto cantidad=""1"" unidad=""SERV"" descripcion=""Instalación"" valorUnitario=""500.00"" importe=""500.00""><cfdi:CuentaPredial numero=""123""/></cfdi:Concepto>
  </cfdi:Conceptos>
  <cfdi:Impuestos totalImpuestosRetenidos=""80.00"" totalImpuestosTrasladados=""224.00"">
    <cfdi:Retenciones><cfdi:Retencion impuesto=""ISR"" importe=""50.00""/><cfdi:Retencion impuesto=""IVA"" importe=""30.00""/></cfdi:Retenciones>
    <cfdi:Traslados><cfdi:Traslado impuesto=""IVA"" tasa=""16.00"" importe=""224.00""/></cfdi:Traslados>
  </cfdi:Impuestos>
  <cfdi:Complemento>
    <implocal:ImpuestosLocales version=""1.0"" TotaldeRetenciones=""0.00"" TotaldeTraslados=""15.00""><implocal:TrasladosLocales ImpLocTrasladado=""ISH"" TasadeTraslado=""3.00"" Importe=""15.00""/></implocal:ImpuestosLocales>
    <notariospublicos:NotariosPublicos Version=""1.0"">
      <notariospublicos:DescInmuebles><notariospublicos:DescInmueble TipoInmueble=""03"" Calle=""Hidalgo"" Referencia=""Esquina"" Colonia=""Centro"" Municipio=""Monterrey"" Estado=""19"" Pais=""MEX"" CodigoPostal=""64000""/></notariospublicos:DescInmuebles>
      <notariospublicos:DatosOperacion NumInstrumentoNotarial=""45"" FechaInstNotarial=""2014-03-01"" MontoOperacion=""1500"" Subtotal=""1400"" IVA=""224""/>
      <notariospublicos:DatosNotario CURP=""CURP1"" NumNotaria=""7"" EntidadFederativa=""19""/>
      <notariospublicos:DatosEnajenante CoproSocConyugalE=""No""><notariospublicos:DatosUnEnajenante Nombre=""Ana"" ApellidoPaterno=""Paz"" RFC=""PAAA800101AAA"" CURP=""CURP2""/></notariospublicos:DatosEnajenante>
      <notariospublicos:DatosAdquiriente CoproSocConyugalE=""No""><notariospublicos:DatosUnAdquiriente Nombre=""Luis"" RFC=""LUIS800101AAA""/></notariospublicos:DatosAdquiriente>
    </notariospublicos:NotariosPublicos>
    <tfd:TimbreFiscalDigital version=""1.0"" UUID=""6F9A3C2E-1B2D-4E5F-8A9B-0C1D2E3F4A5B"" FechaTimbrado=""2014-03-05T10:25:00"" selloCFD=""abc"" noCertificadoSAT=""20001000000100003992"" selloSAT=""xyz""/>
  </cfdi:Complemento>
</cfdi:Comprobante>";

        /// <summary>
        /// Each call writes into a new temp folder, so files never clash between calls. The text is
        /// written as UTF-8 without a byte-order mark.
        /// </summary>
        private static string Write(string xml)
        {
            string file = Path.Combine(Sample.TempFolder(), "cfdi.xml");
            File.WriteAllText(file, xml, new UTF8Encoding(false));
            return file;
        }

        [Fact]
        public void ViewerOpensACFDIAndShowsItsDetails()
        {
            frmMain form = new frmMain();
            // The form is shown so the dialog that btnDetalles_Click opens has an owner on screen.
            form.Show();
            Assert.True(form.abrirArchivo(Write(Factura)));

            string[][] rows = null;
            string labels = null;
            // Registered before the click so the FormTests timer finds a handler when dlgDetalles
            // shows. The handler copies every list row as an array of sub-item texts and joins the
            // ten label texts with "|", then closes the dialog.
            On<dlgDetalles>(dlg =>
            {
                rows = Get<ListView>(dlg, "lvwConceptos").Items.Cast<ListViewItem>()
                    .Select(i => i.SubItems.Cast<ListViewItem.ListViewSubItem>().Select(x => x.Text).ToArray()).ToArray();
                labels = string.Join("|", new[] { "lblEmisor", "lblCliente", "lblFecha", "lblFolio", "lblSubtotal", "lblDescuento", "lblIVA", "lblRetISR", "lblRetIVA", "lblTotal" }
                    .Select(n => Get<Label>(dlg, n).Text));
                // Closing through the dialog's own Cancel handler gives it a DialogResult.
                // Otherwise FormTests cancels the dialog itself and records an error.
                Click(dlg, "btnCancel_Click");
            });
            Click(form, "btnDetalles_Click");
            form.Dispose();

            // Amounts are formatted with the viewer's own currencyFormat, so the expected text
            // follows whatever format the viewer uses; c(1500) is 1500 written as the Subtotal
            // label shows it.
            Func<double, string> c = v => v.ToString(form.currencyFormat);
            Assert.Equal(new[] { "2", "PZA", "000123", "Escritorio", c(500), c(1000) }, rows[0]);
            // The second concept has no noIdentificacion attribute, so its column is an empty
            // string.
            Assert.Equal(new[] { "1", "SERV", "", "Instalación", c(500), c(500) }, rows[1]);
            Assert.Equal(2, rows.Length);
            // The folio "17" shows padded to six digits as "000017", and the date 2014-03-05 shows
            // as 05/03/2014.
            Assert.Equal("Emisor: EMPRESA DE EJEMPLO SA DE CV|Cliente: CLIENTE DE PRUEBA|Fecha: 05/03/2014|Folio: 000017|Subtotal: " + c(1500)
                + "|Descuento: " + c(100) + "|IVA: " + c(224) + "|Retención ISR: " + c(50) + "|Retención IVA: " + c(30) + "|Total: " + c(1475), labels);

            // A file that is not a CFD is refused with the reason.
            cCFD otro = new cCFD();
            // The root is not cfdi:Comprobante, so loadByXMLFile returns false and lastError holds
            // the reason.
            Assert.False(otro.loadByXMLFile(Write("<factura><total>1</total></factura>")));
            Assert.Contains("no es un comprobante", otro.lastError);
        }

        [Fact]
        public void GetXMLThenLoadByXMLFileGivesBackTheSameDocument()
        {
            // A round trip: Factura is loaded and written to a.xml, then a.xml is loaded and
            // written to b.xml. Equal files show that what getXML writes is read back without
            // loss.
            cCFDI cfd = new cCFDI();
            Assert.True(cfd.loadByXMLFile(Write(Factura)));
            string a = Path.Combine(Sample.TempFolder(), "a.xml"), b = Path.Combine(Sample.TempFolder(), "b.xml");
            Assert.NotEqual("", cfd.getXML(a, true));

            cCFDI leido = new cCFDI();
            Assert.True(leido.loadByXMLFile(a));
            Assert.NotEqual("", leido.getXML(b, true));
            Assert.Equal(File.ReadAllText(a), File.ReadAllText(b));
            Assert.Equal(new DateTime(2014, 3, 5, 10, 20, 30), leido.fecha);
            // The folio attribute "17" is read as the number 17, and the fecha attribute as a
            // DateTime.
            Assert.Equal(17, leido.folio);
            Assert.Equal("123", leido.Conceptos[1].CuentaPredial.numero);
            Assert.Equal("General de Ley", leido.Emisor.RegimenFiscal[0].Regimen);
            Assert.Equal("Nuevo León", leido.Emisor.DomicilioFiscal.estado);
            // The complement keeps its three child elements: implocal, notariospublicos and the
            // fiscal stamp.
            Assert.Equal(3, leido.Complemento.ChildNodes.OfType<System.Xml.XmlElement>().Count());
        }

        [Fact]
        public void CreateOriginalStringGivesTheSATStringsOfTheCFDIAndItsStamp()
        {
            string file = Write(Factura);
            cProccess p = new cProccess();
            // createOriginalString applies the XSLT to the file and returns the pipe-joined
            // string, opened and closed by "||". Absent optional attributes give no field at all.
            // The second concept, with no noIdentificacion, gives
            // "1|SERV|Instalación|500.00|500.00|123". The empty sello and certificado attributes
            // do not appear either.
            Assert.Equal("||3.2|A|17|2014-03-05T10:20:30|PAGO EN UNA SOLA EXHIBICION|1500.00|100.00|1475.00|ingreso|EFECTIVO|Monterrey, Nuevo León"
                + "|AAA010101AAA|EMPRESA DE EJEMPLO SA DE CV|Av. Juárez|100|Centro|Monterrey|Nuevo León|México|64000|General de Ley"
                + "|XAXX010101000|CLIENTE DE PRUEBA|México"
                + "|2|PZA|000123|Escritorio|500.00|1000.00|1|SERV|Instalación|500.00|500.00|123"
                + "|ISR|50.00|IVA|30.00|80.00|IVA|16.00|224.00|224.00"
                + "|1.0|0.00|15.00|ISH|3.00|15.00"
                + "|1.0|03|Hidalgo|Centro|Esquina|Monterrey|19|MEX|64000|45|2014-03-01|1500|1400|224|CURP1|7|19|No|Ana|Paz|PAAA800101AAA|CURP2|No|Luis|LUIS800101AAA||",
                p.createOriginalString(file, Path.Combine(Xslt, "cadenaoriginal_3_2.xslt")));
            // The stamp string holds version, UUID, FechaTimbrado, selloCFD and noCertificadoSAT;
            // selloSAT "xyz" is not part of it.
            Assert.Equal("||1.0|6F9A3C2E-1B2D-4E5F-8A9B-0C1D2E3F4A5B|2014-03-05T10:25:00|abc|20001000000100003992||",
                p.createOriginalString(file, Path.Combine(Xslt, "cadenaoriginal_TFD_1_0.xslt")));

            cTimbreFDInfo tfd = new cTimbreFDInfo();
            // cTimbreFDInfo reads the TimbreFiscalDigital node of the file and parses
            // FechaTimbrado into a DateTime.
            Assert.True(tfd.loadInfoFromFile(file));
            Assert.Equal("6F9A3C2E-1B2D-4E5F-8A9B-0C1D2E3F4A5B", tfd.UUID);
            Assert.Equal(new DateTime(2014, 3, 5, 10, 25, 0), tfd.FechaTimbrado);
            Assert.Equal("xyz", tfd.selloSAT);
            Assert.Equal("20001000000100003992", tfd.noCertificadoSAT);

            // A file that does not exist gives an empty string with the reason in lastError, not
            // an exception.
            Assert.Equal("", p.createOriginalString(Path.Combine(Sample.TempFolder(), "no.xml"), Path.Combine(Xslt, "cadenaoriginal_3_2.xslt")));
            Assert.NotEqual("", p.lastError);
        }

        [Fact]
        public void SealMadeWithTheSampleKeyVerifiesWithItsCertificate()
        {
            // As CFDFunctions does it: unsealed write, seal, sealed write, then read back.
            cCFDI cfd = new cCFDI();
            Assert.True(cfd.loadByXMLFile(Write(Factura)));
            string file = Path.Combine(Sample.TempFolder(), "sellado.xml"), xslt = Path.Combine(Xslt, "cadenaoriginal_3_2.xslt");
            // The file must exist before sealing, because getDigitalSeal builds the original
            // string from the written file and the XSLT.
            cfd.getXML(file, true);
            cProccess p = new cProccess();
            cfd.sello = p.getDigitalSeal(file, xslt, Cer + ".key", "12345678a");
            Assert.NotEqual("", cfd.sello);
            // The file is written again, now carrying the seal; the sello attribute is not in the
            // original string, so the string rebuilt below matches the one that was signed.
            cfd.getXML(file, false);

            cCFDI leido = new cCFDI();
            Assert.True(leido.loadByXMLFile(file));
            byte[] cadena = Encoding.UTF8.GetBytes(p.createOriginalString(file, xslt));
            // The certificate's public key is used as an RSA provider, so the check is an RSA
            // signature over the SHA1 hash of the UTF-8 bytes of the original string.
            var rsa = (RSACryptoServiceProvider)new X509Certificate2(Cer + ".cer").PublicKey.Key;
            Assert.True(rsa.VerifyData(cadena, "SHA1", Convert.FromBase64String(leido.sello)));
        }

        [Fact]
        public void AWrongKeyPasswordGivesAnEmptySealAndTheReason()
        {
            cProccess p = new cProccess();
            // "otra" is not the key's password, so no seal is made; the result is an empty string
            // and lastError is set.
            Assert.Equal("", p.getDigitalSeal(Write(Factura), Path.Combine(Xslt, "cadenaoriginal_3_2.xslt"), Cer + ".key", "otra"));
            Assert.NotEqual("", p.lastError);
        }
    }
}
