// Stand-in (stubs/Services) of the EDICOM stamping service (PAC) that dravodor.edicom calls through its
// svCFDI proxy (path /edicom): obtenerCFDI stamps a zipped, sealed CFDI 3.2 after checking the account, the
// XML and its seal (original string by the CFDI XSLT, verified with the certificate in the document) and
// answers the zipped CFDI with a new TimbreFiscalDigital signed with this service's own key (made at start);
// -99 for a reference it already stamped. recuperarCFDI gives back what it stamped under a reference, and
// cancelarCFDI cancels UUIDs it stamped (the PFX must open with its password) with an acknowledgement XML.
// What it stamped is kept in memory while it runs.
using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.IO.Compression;
using System.Security;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Xml;
using System.Xml.Xsl;
using Org.BouncyCastle.Pkcs;

namespace Services
{
    /// <summary>
    /// Plays a CFDI stamping service in memory. Atender runs each call under a lock, checks nic and
    /// password from the app settings, then dispatches on the request element's name. obtenerCFDI
    /// unzips the first entry, checks the sello over the original string from the CFDI stylesheet
    /// with the certificate inside the document, adds a TimbreFiscalDigital signed with llaveSAT,
    /// and keeps the new zip under its reference. recuperarCFDI returns that zip. cancelarCFDI
    /// marks a UUID cancelled only when emisorDeUUID records it for the same RFC. All this state
    /// lives in the three collections and is lost when the process ends.
    /// </summary>
    public class Edicom
    {
        private const string ns = "https://cfdi.example/wsgecfdi/";
        private const string nsCFDI = "http://www.sat.gob.mx/cfd/3";
        private const string nsTFD = "http://www.sat.gob.mx/TimbreFiscalDigital";
        private const string noCertificadoSAT = "00001000000000000001";

        private readonly XslCompiledTransform xsltCFDI = new XslCompiledTransform();
        private readonly XslCompiledTransform xsltTFD = new XslCompiledTransform();
        /// <summary>
        /// noCertificadoSAT is a fixed number, and llaveSAT is a new random key for each run. A
        /// selloSAT made here therefore matches no published certificate, as a real stamp's would,
        /// and the selloSAT values of one run do not verify with the key of another.
        /// </summary>
        private readonly RSACryptoServiceProvider llaveSAT = new RSACryptoServiceProvider(2048);
        private readonly string nic = ConfigurationManager.AppSettings["Edicom.NIC"];
        private readonly string password = ConfigurationManager.AppSettings["Edicom.Password"];
        /// <summary>CFDI timbrados (zip) por referencia; referencia y RFC emisor de cada UUID; UUID cancelados.</summary>
        private readonly Dictionary<string, byte[]> timbrados = new Dictionary<string, byte[]>();
        private readonly Dictionary<string, string> emisorDeUUID = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
        private readonly HashSet<string> cancelados = new HashSet<string>(StringComparer.OrdinalIgnoreCase);

        public Edicom(string carpetaXslt)
        {
            xsltCFDI.Load(Path.Combine(carpetaXslt, "cadenaoriginal_3_2.xslt"));
            xsltTFD.Load(Path.Combine(carpetaXslt, "cadenaoriginal_TFD_1_0.xslt"));
        }

        public string Atender(XmlElement p)
        {
            lock (this)
            {
                // Cada operación empieza por la cuenta del servicio.
                if (Program.Parametro(p, "nic") != nic)
                    return Respuesta(p.LocalName, 1, "NIC inválido.", null);
                if (Program.Parametro(p, "password") != password)
                    return Respuesta(p.LocalName, 2, "Contraseña incorrecta.", null);
                switch (p.LocalName)
                {
                    case "obtenerCFDI":
                        return obtenerCFDI(Convert.FromBase64String(Program.Parametro(p, "comprimido")), Program.Parametro(p, "referencia"));
                    case "recuperarCFDI":
                        byte[] cfdi;
                        if (!timbrados.TryGetValue(Program.Parametro(p, "referencia"), out cfdi))
                            return Respuesta(p.LocalName, 301, "No se encontró XML", null);
                        return Respuesta(p.LocalName, 0, null, cfdi);
                    case "cancelarCFDI":
                        return cancelarCFDI(Program.Parametro(p, "rfcEmisor"), Program.ParametroArreglo(p, "uuid_idCFDi"),
                            Convert.FromBase64String(Program.Parametro(p, "pfx")), Program.Parametro(p, "pwdLlavePrivada"));
                }
                throw new InvalidOperationException("Operación desconocida: " + p.LocalName);
            }
        }

        private string obtenerCFDI(byte[] comprimido, string referencia)
        {
            if (timbrados.ContainsKey(referencia))
                return Respuesta("obtenerCFDI", -99, "El CFDI de esta referencia ya fue timbrado.", null);
            XmlDocument doc = new XmlDocument();
            doc.PreserveWhitespace = true;
            try
            {
                using (ZipArchive zip = new ZipArchive(new MemoryStream(comprimido), ZipArchiveMode.Read))
                using (Stream s = zip.Entries[0].Open())
                    doc.Load(s);
            }
            catch (Exception ex)
            {
                return Respuesta("obtenerCFDI", 100, "Error de estructura XML. " + ex.Message, null);
            }
            XmlElement raiz = doc.DocumentElement;
            if (raiz.LocalName != "Comprobante" || raiz.NamespaceURI != nsCFDI)
                return Respuesta("obtenerCFDI", 100, "Error de estructura XML. No es un CFDI.", null);
            if (doc.GetElementsByTagName("TimbreFiscalDigital", nsTFD).Count > 0)
                return Respuesta("obtenerCFDI", 307, "El CFD ya contiene un sello digital del SAT.", null);

            string sello = raiz.GetAttribute("sello");
            try
            {
                X509Certificate2 certificado = new X509Certificate2(Convert.FromBase64String(raiz.GetAttribute("certificado")));
                RSACryptoServiceProvider llave = (RSACryptoServiceProvider)certificado.PublicKey.Key;
                byte[] cadena = Encoding.UTF8.GetBytes(Transformar(xsltCFDI, doc));
                if (!llave.VerifyData(cadena, "SHA1", Convert.FromBase64String(sello)))
                    return Respuesta("obtenerCFDI", 303, "Sello no corresponde con emisor.", null);
            }
            catch (Exception ex)
            {
                return Respuesta("obtenerCFDI", 302, "Sello mal formado. " + ex.Message, null);
            }

            XmlElement complemento = null;
            foreach (XmlNode n in raiz.ChildNodes)
                if (n is XmlElement && n.LocalName == "Complemento" && n.NamespaceURI == nsCFDI) complemento = (XmlElement)n;
            if (complemento == null)
                complemento = (XmlElement)raiz.AppendChild(doc.CreateElement(raiz.Prefix, "Complemento", nsCFDI));
            string uuid = Guid.NewGuid().ToString().ToUpper();
            XmlElement tfd = doc.CreateElement("tfd", "TimbreFiscalDigital", nsTFD);
            tfd.SetAttribute("schemaLocation", "http://www.w3.org/2001/XMLSchema-instance", nsTFD + " http://www.sat.gob.mx/sitio_internet/TimbreFiscalDigital/TimbreFiscalDigital.xsd");
            tfd.SetAttribute("version", "1.0");
            tfd.SetAttribute("UUID", uuid);
            tfd.SetAttribute("FechaTimbrado", DateTime.Now.ToString("yyyy-MM-ddTHH:mm:ss"));
            tfd.SetAttribute("selloCFD", sello);
            tfd.SetAttribute("noCertificadoSAT", noCertificadoSAT);
            complemento.AppendChild(tfd);
            byte[] cadenaTFD = Encoding.UTF8.GetBytes(Transformar(xsltTFD, doc));
            tfd.SetAttribute("selloSAT", Convert.ToBase64String(llaveSAT.SignData(cadenaTFD, "SHA1")));

            MemoryStream salida = new MemoryStream();
            using (ZipArchive zip = new ZipArchive(salida, ZipArchiveMode.Create, true))
            using (Stream s = zip.CreateEntry(uuid + ".xml").Open())
                doc.Save(s);
            timbrados[referencia] = salida.ToArray();
            XmlElement emisor = (XmlElement)doc.GetElementsByTagName("Emisor", nsCFDI)[0];
            emisorDeUUID[uuid] = emisor == null ? "" : emisor.GetAttribute("rfc");
            return Respuesta("obtenerCFDI", 0, null, timbrados[referencia]);
        }

        /// <summary>Cada id es "UUID" o "UUID$referencia"; se cancelan los UUID timbrados aquí, del emisor dado y no cancelados.</summary>
        private string cancelarCFDI(string rfcEmisor, List<string> ids, byte[] pfx, string pwdLlave)
        {
            try
            {
                new Pkcs12StoreBuilder().Build().Load(new MemoryStream(pfx), pwdLlave.ToCharArray());
            }
            catch (Exception ex)
            {
                return Cancelacion(306, "No se pudo abrir el certificado (pfx) con su contraseña. " + ex.Message, null, null);
            }
            List<string> cancelados = new List<string>();
            StringBuilder acuse = new StringBuilder();
            acuse.Append("<Acuse xmlns=\"http://cancelacfd.sat.gob.mx\" Fecha=\"" + DateTime.Now.ToString("yyyy-MM-ddTHH:mm:ss") + "\" RfcEmisor=\"" + SecurityElement.Escape(rfcEmisor) + "\">");
            foreach (string id in ids)
            {
                string uuid = id.Split('$')[0].Trim();
                string emisor;
                string estatus;
                if (!emisorDeUUID.TryGetValue(uuid, out emisor) || emisor != rfcEmisor) estatus = "205";
                else if (this.cancelados.Contains(uuid)) estatus = "202";
                else
                {
                    estatus = "201";
                    this.cancelados.Add(uuid);
                    cancelados.Add(uuid);
                }
                acuse.Append("<Folios><UUID>" + SecurityElement.Escape(uuid) + "</UUID><EstatusUUID>" + estatus + "</EstatusUUID></Folios>");
            }
            acuse.Append("</Acuse>");
            if (cancelados.Count == 0)
                return Cancelacion(301, "Ningún UUID se canceló (205 no encontrado, 202 ya cancelado).", acuse.ToString(), null);
            return Cancelacion(0, null, acuse.ToString(), cancelados);
        }

        private static string Transformar(XslCompiledTransform xslt, XmlDocument doc)
        {
            StringWriter sw = new StringWriter();
            xslt.Transform(doc, null, sw);
            return sw.ToString();
        }

        private static string Respuesta(string operacion, long codigo, string descripcion, byte[] cfdi)
        {
            return "<" + operacion + "Response xmlns=\"" + ns + "\"><" + operacion + "Result><ErrorCodigo>" + codigo + "</ErrorCodigo>"
                + (descripcion == null ? "" : "<ErrorDescripcion>" + SecurityElement.Escape(descripcion) + "</ErrorDescripcion>")
                + (cfdi == null ? "" : "<cfdi>" + Convert.ToBase64String(cfdi) + "</cfdi>")
                + "</" + operacion + "Result></" + operacion + "Response>";
        }

        private static string Cancelacion(long codigo, string descripcion, string acuse, List<string> uuids)
        {
            StringBuilder r = new StringBuilder("<cancelarCFDIResponse xmlns=\"" + ns + "\"><cancelarCFDIResult><ErrorCodigo>" + codigo + "</ErrorCodigo>");
            if (descripcion != null) r.Append("<ErrorDescripcion>" + SecurityElement.Escape(descripcion) + "</ErrorDescripcion>");
            if (acuse != null) r.Append("<ack>" + SecurityElement.Escape(acuse) + "</ack>");
            if (uuids != null)
            {
                r.Append("<uuid>");
                foreach (string u in uuids) r.Append("<string>" + u + "</string>");
                r.Append("</uuid>");
            }
            return r.Append("</cancelarCFDIResult></cancelarCFDIResponse>").ToString();
        }
    }
}
