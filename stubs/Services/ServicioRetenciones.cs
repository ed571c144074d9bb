// Stand-in (stubs/Services): the withholding stamping service "wsgeretenciones" that
// RetencionesTimbrado.Retenciones.srvRetenciones calls (SOAP 1.1, document/literal). It checks the
// sealed certificate and its seal against the certificate it carries, stamps it with a
// TimbreFiscalDigital (new UUID, the time, a seal of its own test key), answers -99 for a record
// GUID it already stamped, gives back what it stamped (RecuperarCFDI), cancels what it stamped with
// the date, and renders a plain one-page PDF of the certificate's main fields (GenerarRI).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Xml;
using System.Xml.Xsl;

namespace Services
{
    public class ServicioRetenciones
    {
        const string NS = "https://ixvarel.net/wsgeretenciones/";
        const string NSRet = "http://www.sat.gob.mx/esquemas/retencionpago/1";
        const string NSTfd = "http://www.sat.gob.mx/TimbreFiscalDigital";
        const string CertificadoSAT = "20001000000300022323";

        readonly RSACryptoServiceProvider llaveSAT = new RSACryptoServiceProvider(2048);
        readonly Dictionary<string, string> timbrados = new Dictionary<string, string>();   // RFCEmisor|GUID|RFCRecep -> XML timbrado
        readonly Dictionary<string, string[]> uuids = new Dictionary<string, string[]>();     // UUID -> { RFCEmisor, fecha de cancelación }
        readonly object candado = new object();
        /// <summary>XSLT de la cadena original de la constancia (retenciones.xslt, nombrado por su URL del SAT).</summary>
        readonly string rutaXSLT;

        public ServicioRetenciones(string carpetaXslt)
        {
            rutaXSLT = Path.Combine(carpetaXslt, "retenciones.xslt");
        }

        /// <summary>Atiende una operación (el elemento hijo de Body) y devuelve su respuesta.</summary>
        public string Atender(XmlElement operacion)
        {
            Func<string, string> p = nombre => Program.Parametro(operacion, nombre);

            string[] r;
            lock (candado)
            {
                try
                {
                    switch (operacion.LocalName)
                    {
                        case "Timbrar": r = Timbrar(p("xmlContent"), p("usuario"), p("password"), p("guidRegistro")); break;
                        case "RecuperarCFDI": r = Recuperar(p("usuario"), p("password"), p("idCFDI")); break;
                        case "Cancelar": r = Cancelar(p("uuid"), p("rfcEmisor"), p("usuario"), p("password"), p("certificadoBase64")); break;
                        case "GenerarRI": r = GenerarRI(p("xml"), p("nacional") == "true"); break;
                        default: r = Error(100, "Operación desconocida: " + operacion.LocalName); break;
                    }
                }
                catch (Exception ex)
                {
                    r = Error(300, ex.Message);
                }
            }
            return Respuesta(operacion.LocalName, r);
        }

        static string[] Error(int codigo, string descripcion) { return new[] { "true", codigo.ToString(), descripcion, "" }; }
        static string[] Ok(string contenido) { return new[] { "false", "0", "", contenido }; }
        static bool Cuenta(string usuario, string password) { return usuario != "" && password != ""; }

        string[] Timbrar(string xml, string usuario, string password, string guid)
        {
            if (!Cuenta(usuario, password)) return Error(301, "Usuario o contraseña del servicio incorrectos.");
            XmlDocument doc = new XmlDocument();
            doc.LoadXml(xml);
            XmlElement raiz = doc.DocumentElement;
            if (raiz.LocalName != "Retenciones" || raiz.NamespaceURI != NSRet) return Error(302, "El documento no es una constancia de retenciones 1.0.");
            if (raiz.GetAttribute("Sello") == "" || raiz.GetAttribute("Cert") == "") return Error(303, "La constancia no está sellada.");
            string id = Id(doc, guid);
            if (timbrados.ContainsKey(id)) return Error(-99, "El registro " + guid + " ya fue timbrado.");

            // El sello se verifica con el certificado que trae la constancia, sobre su cadena original.
            X509Certificate2 cert = new X509Certificate2(Convert.FromBase64String(raiz.GetAttribute("Cert")));
            string cadena = CadenaOriginal(xml);
            if (!((RSA)cert.PublicKey.Key).VerifyData(Encoding.UTF8.GetBytes(cadena), Convert.FromBase64String(raiz.GetAttribute("Sello")), HashAlgorithmName.SHA1, RSASignaturePadding.Pkcs1))
                return Error(304, "El sello de la constancia no corresponde a su cadena original.");

            string uuid = Guid.NewGuid().ToString().ToUpper();
            string fecha = DateTime.Now.ToString("yyyy-MM-ddTHH:mm:ss");
            string selloSAT = Convert.ToBase64String(llaveSAT.SignData(Encoding.UTF8.GetBytes("||1.0|" + uuid + "|" + fecha + "|" + raiz.GetAttribute("Sello") + "|" + CertificadoSAT + "||"), "SHA1"));

            XmlElement complemento = raiz["Complemento", NSRet];
            if (complemento == null)
                complemento = (XmlElement)raiz.AppendChild(doc.CreateElement("retenciones", "Complemento", NSRet));
            XmlElement tfd = doc.CreateElement("tfd", "TimbreFiscalDigital", NSTfd);
            XmlAttribute esquema = doc.CreateAttribute("xsi", "schemaLocation", "http://www.w3.org/2001/XMLSchema-instance");
            esquema.Value = NSTfd + " http://www.sat.gob.mx/sitio_internet/TimbreFiscalDigital/TimbreFiscalDigital.xsd";
            tfd.Attributes.Append(esquema);
            tfd.SetAttribute("version", "1.0");
            tfd.SetAttribute("UUID", uuid);
            tfd.SetAttribute("FechaTimbrado", fecha);
            tfd.SetAttribute("selloCFD", raiz.GetAttribute("Sello"));
            tfd.SetAttribute("noCertificadoSAT", CertificadoSAT);
            tfd.SetAttribute("selloSAT", selloSAT);
            complemento.AppendChild(tfd);

            timbrados[id] = doc.OuterXml;
            uuids[uuid] = new[] { raiz["Emisor", NSRet].GetAttribute("RFCEmisor"), null };
            return Ok(doc.OuterXml);
        }

        string Id(XmlDocument doc, string guid)
        {
            XmlElement nacional = (XmlElement)doc.GetElementsByTagName("Nacional", NSRet)[0];
            return ((XmlElement)doc.GetElementsByTagName("Emisor", NSRet)[0]).GetAttribute("RFCEmisor") + "|" + guid + "|" + (nacional == null ? "XEXX010101000" : nacional.GetAttribute("RFCRecep"));
        }

        string CadenaOriginal(string xml)
        {
            XslCompiledTransform xslt = new XslCompiledTransform();
            xslt.Load(rutaXSLT);
            StringWriter sw = new StringWriter();
            xslt.Transform(XmlReader.Create(new StringReader(xml)), null, sw);
            return sw.ToString();
        }

        string[] Recuperar(string usuario, string password, string id)
        {
            if (!Cuenta(usuario, password)) return Error(301, "Usuario o contraseña del servicio incorrectos.");
            string xml;
            return timbrados.TryGetValue(id ?? "", out xml) ? Ok(xml) : Error(305, "No se encontró una constancia timbrada con el identificador " + id + ".");
        }

        string[] Cancelar(string uuid, string rfcEmisor, string usuario, string password, string certificado)
        {
            if (!Cuenta(usuario, password)) return Error(301, "Usuario o contraseña del servicio incorrectos.");
            string[] timbre;
            if (!uuids.TryGetValue(uuid, out timbre) || timbre[0] != rfcEmisor) return Error(205, "El UUID " + uuid + " no fue timbrado para el emisor " + rfcEmisor + ".");
            if (timbre[1] != null) return Error(202, "El UUID " + uuid + " ya fue cancelado el " + timbre[1] + ".");
            new X509Certificate2(Convert.FromBase64String(certificado));
            timbre[1] = DateTime.Now.ToString("yyyy-MM-ddTHH:mm:ss");
            return Ok(timbre[1]);
        }

        /// <summary>PDF de una página con los datos principales de la constancia.</summary>
        static string[] GenerarRI(string xml, bool nacional)
        {
            XmlDocument doc = new XmlDocument();
            doc.LoadXml(xml);
            XmlElement r = doc.DocumentElement;
            Func<string, XmlElement> e = nombre => (XmlElement)doc.GetElementsByTagName(nombre, nombre == "TimbreFiscalDigital" ? NSTfd : NSRet)[0] ?? doc.CreateElement(nombre);
            XmlElement receptor = nacional ? e("Nacional") : e("Extranjero");
            List<string> lineas = new List<string>
            {
                "CFDI de retenciones e informacion de pagos" + (nacional ? "" : " (receptor extranjero)"),
                "",
                "Folio interno: " + r.GetAttribute("FolioInt") + "    Fecha de expedicion: " + r.GetAttribute("FechaExp"),
                "Retencion: " + r.GetAttribute("CveRetenc") + " " + r.GetAttribute("DescRetenc"),
                "Emisor: " + e("Emisor").GetAttribute("RFCEmisor") + " " + e("Emisor").GetAttribute("NomDenRazSocE"),
                "Receptor: " + (nacional ? receptor.GetAttribute("RFCRecep") : receptor.GetAttribute("NumRegIdTrib")) + " " + receptor.GetAttribute("NomDenRazSocR"),
                // The client adds the month names in retenciones:AditionalInfoNode for the printout.
                "Periodo: " + e("AditionalInfoNode").GetAttribute("MesInicial") + " a " + e("AditionalInfoNode").GetAttribute("MesFinal") + " de " + e("Periodo").GetAttribute("Ejerc"),
                "Monto total de la operacion: " + e("Totales").GetAttribute("montoTotOperacion") + "    Gravado: " + e("Totales").GetAttribute("montoTotGrav") + "    Exento: " + e("Totales").GetAttribute("montoTotExent"),
                "Monto total retenido: " + e("Totales").GetAttribute("montoTotRet"),
                "",
                "Folio fiscal (UUID): " + e("TimbreFiscalDigital").GetAttribute("UUID"),
                "Fecha de certificacion: " + e("TimbreFiscalDigital").GetAttribute("FechaTimbrado") + "    Certificado SAT: " + e("TimbreFiscalDigital").GetAttribute("noCertificadoSAT"),
            };
            return Ok(Convert.ToBase64String(Pdf(lineas)));
        }

        static byte[] Pdf(List<string> lineas)
        {
            StringBuilder texto = new StringBuilder("BT /F1 10 Tf 50 750 Td 16 TL\n");
            foreach (string l in lineas)
                texto.Append("(" + l.Replace("\\", "\\\\").Replace("(", "\\(").Replace(")", "\\)") + ") Tj T*\n");
            texto.Append("ET");
            string[] objetos =
            {
                "<< /Type /Catalog /Pages 2 0 R >>",
                "<< /Type /Pages /Kids [3 0 R] /Count 1 >>",
                "<< /Type /Page /Parent 2 0 R /MediaBox [0 0 612 792] /Resources << /Font << /F1 4 0 R >> >> /Contents 5 0 R >>",
                "<< /Type /Font /Subtype /Type1 /BaseFont /Helvetica /Encoding /WinAnsiEncoding >>",
                "<< /Length " + Latin1.GetByteCount(texto.ToString()) + " >>\nstream\n" + texto + "\nendstream",
            };
            StringBuilder pdf = new StringBuilder("%PDF-1.4\n");
            List<int> posiciones = new List<int>();
            for (int i = 0; i < objetos.Length; i++)
            {
                posiciones.Add(Latin1.GetByteCount(pdf.ToString()));
                pdf.Append((i + 1) + " 0 obj\n" + objetos[i] + "\nendobj\n");
            }
            int xref = Latin1.GetByteCount(pdf.ToString());
            pdf.Append("xref\n0 " + (objetos.Length + 1) + "\n0000000000 65535 f \n");
            foreach (int p in posiciones) pdf.Append(p.ToString("0000000000") + " 00000 n \n");
            pdf.Append("trailer\n<< /Size " + (objetos.Length + 1) + " /Root 1 0 R >>\nstartxref\n" + xref + "\n%%EOF\n");
            return Latin1.GetBytes(pdf.ToString());
        }

        static readonly Encoding Latin1 = Encoding.GetEncoding(28591);

        static string Respuesta(string operacion, string[] r)
        {
            StringBuilder sb = new StringBuilder();
            using (XmlWriter w = XmlWriter.Create(sb, new XmlWriterSettings { OmitXmlDeclaration = true }))
            {
                w.WriteStartElement(operacion + "Response", NS);
                w.WriteStartElement(operacion + "Result", NS);
                w.WriteElementString("Error", NS, r[0]);
                w.WriteElementString("ErrorCode", NS, r[1]);
                w.WriteElementString("ErrorDescription", NS, r[2]);
                w.WriteElementString("ResultDocumentContent", NS, r[3]);
                w.WriteEndDocument();
            }
            return sb.ToString();
        }
    }
}
