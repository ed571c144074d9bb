/*
 * Reads a CFD 2.x or CFDI 3.x invoice file into plain fields and child objects, and keeps the
 * parsed document so a derived writer can reuse it. loadByXMLFile first checks the root element,
 * then copies root attributes, with num turning numeric text into doubles. It walks children
 * through hijo and hijos, which match by local name only, and fills cEmisor, cReceptor, cConcepto
 * and cImpuestos. It records extra namespace declarations and schemaLocation tokens in protected
 * lists, and finally stores the document and its Complemento node. Any failure ends in lastError
 * and a false result.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Xml;

namespace geCFD
{
    /// <summary>
    /// Comprobante fiscal digital (CFD 2.x o CFDI 3.x) en memoria: encabezado, emisor, receptor,
    /// conceptos, impuestos y complemento. loadByXMLFile lee ambos esquemas por el nombre de sus
    /// nodos, así el visor muestra cualquiera de los dos.
    /// </summary>
    public class cCFD
    {
        /// <summary>
        /// Replaced on load by the root's version attribute, or 0 when that attribute is missing,
        /// because num maps an empty value to 0.
        /// </summary>
        public double version = 2.2;
        public string serie = "";
        /// <summary>
        /// long.TryParse sets this to 0 when folio is missing or not an integer.
        /// </summary>
        public long folio;
        /// <summary>
        /// DateTime.MinValue when fecha is missing or cannot be parsed.
        /// </summary>
        public DateTime fecha;
        public string sello = "";
        public string formaDePago = "";
        public string noCertificado = "";
        public string certificado = "";
        public string condicionesDePago = "";
        public double subTotal;
        public double descuento;
        public string motivoDescuento = "";
        /// <summary>
        /// Kept as text, so the value is written back exactly as it was read.
        /// </summary>
        public string TipoCambio = "";
        public string Moneda = "";
        public double total;
        public string tipoDeComprobante = "";
        public string metodoDePago = "";
        public string LugarExpedicion = "";
        public string NumCtaPago = "";

        public cEmisor Emisor = new cEmisor();
        public cReceptor Receptor = new cReceptor();
        /// <summary>
        /// Cleared and refilled in document order on every load.
        /// </summary>
        public List<cConcepto> Conceptos = new List<cConcepto>();
        public cImpuestos Impuestos = new cImpuestos();

        /// <summary>
        /// Documento XML del comprobante. Los nodos del complemento se crean con él como dueño.
        /// </summary>
        public XmlDocument cfdXmlDocument = new XmlDocument();
        /// <summary>Nodo Complemento (null cuando el comprobante no lleva complemento).</summary>
        public XmlElement Complemento;

        /// <summary>Declaraciones xmlns adicionales (nombre completo del atributo, URI).</summary>
        protected List<KeyValuePair<string, string>> xmlnsAdicionales = new List<KeyValuePair<string, string>>();
        /// <summary>
        /// Holds schemaLocation split into whitespace-free tokens, so namespace and XSD entries
        /// alternate.
        /// </summary>
        protected List<string> schemaLocation = new List<string>();

        /// <summary>
        /// Reset at the start of each load or write, so it only describes the latest call.
        /// </summary>
        public string lastError = "";

        /// <summary>
        /// Carga el comprobante de un archivo XML. Regresa false, con el motivo en lastError, si el
        /// archivo no se puede leer o no es un CFD/CFDI.
        /// </summary>
        public bool loadByXMLFile(string file)
        {
            lastError = "";
            try
            {
                XmlDocument doc = new XmlDocument();
                // Whitespace-only text nodes are dropped; hijos skips non-element nodes anyway.
                doc.PreserveWhitespace = false;
                doc.Load(file);
                XmlElement root = doc.DocumentElement;
                // Any namespace under the CFD prefix is accepted, so both the 2.x and 3.x schemas
                // pass. A rejected file returns before any field is touched, so the object keeps
                // its previous content.
                if (root == null || root.LocalName != "Comprobante" || !root.NamespaceURI.StartsWith("http://www.sat.gob.mx/cfd/"))
                {
                    lastError = "El archivo no es un comprobante fiscal digital (CFD/CFDI).";
                    return false;
                }

                // A malformed number throws and jumps to the catch. Fields assigned before that
                // point stay overwritten, while cfdXmlDocument keeps the old document.
                version = num(root, "version");
                serie = root.GetAttribute("serie");
                long.TryParse(root.GetAttribute("folio"), out folio);
                DateTime.TryParse(root.GetAttribute("fecha"), CultureInfo.InvariantCulture, DateTimeStyles.None, out fecha);
                sello = root.GetAttribute("sello");
                formaDePago = root.GetAttribute("formaDePago");
                noCertificado = root.GetAttribute("noCertificado");
                certificado = root.GetAttribute("certificado");
                condicionesDePago = root.GetAttribute("condicionesDePago");
                subTotal = num(root, "subTotal");
                descuento = num(root, "descuento");
                motivoDescuento = root.GetAttribute("motivoDescuento");
                TipoCambio = root.GetAttribute("TipoCambio");
                Moneda = root.GetAttribute("Moneda");
                total = num(root, "total");
                tipoDeComprobante = root.GetAttribute("tipoDeComprobante");
                metodoDePago = root.GetAttribute("metodoDePago");
                LugarExpedicion = root.GetAttribute("LugarExpedicion");
                NumCtaPago = root.GetAttribute("NumCtaPago");

                // Cleared so that repeated loads do not pile up declarations; the derived writer
                // emits these lists as they stand.
                xmlnsAdicionales.Clear();
                schemaLocation.Clear();
                foreach (XmlAttribute a in root.Attributes)
                {
                    // Keeps prefixed xmlns declarations except xmlns:xsi and the one bound to the
                    // root's own namespace. For example xmlns:cfdi is skipped and xmlns:implocal
                    // is kept, while a default xmlns="…" has an empty prefix and is ignored. The
                    // schemaLocation branch matches by local name in any namespace: "uriA xsdA"
                    // yields two tokens.
                    if (a.Prefix == "xmlns" && a.LocalName != "xsi" && a.Value != root.NamespaceURI)
                        xmlnsAdicionales.Add(new KeyValuePair<string, string>(a.Name, a.Value));
                    else if (a.LocalName == "schemaLocation")
                        schemaLocation.AddRange(a.Value.Split(new char[] { ' ', '\t', '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries));
                }

                // New objects, so lists such as RegimenFiscal from an earlier load do not carry
                // over. A missing Emisor or Receptor node leaves them with empty defaults.
                Emisor = new cEmisor();
                Receptor = new cReceptor();
                XmlElement e = hijo(root, "Emisor");
                if (e != null)
                {
                    Emisor.rfc = e.GetAttribute("rfc");
                    Emisor.nombre = e.GetAttribute("nombre");
                    // leer returns at once on null, so an absent address node leaves every field
                    // "".
                    Emisor.DomicilioFiscal.leer(hijo(e, "DomicilioFiscal"));
                    Emisor.ExpedidoEn.leer(hijo(e, "ExpedidoEn"));
                    foreach (XmlElement r in hijos(e, "RegimenFiscal"))
                        Emisor.RegimenFiscal.Add(new cRegimenFiscal { Regimen = r.GetAttribute("Regimen") });
                }
                e = hijo(root, "Receptor");
                if (e != null)
                {
                    Receptor.rfc = e.GetAttribute("rfc");
                    Receptor.nombre = e.GetAttribute("nombre");
                    Receptor.Domicilio.leer(hijo(e, "Domicilio"));
                }

                Conceptos.Clear();
                // hijos yields nothing for a null parent, so a file without Conceptos gives an
                // empty list instead of an exception.
                foreach (XmlElement c in hijos(hijo(root, "Conceptos"), "Concepto"))
                {
                    cConcepto con = new cConcepto();
                    con.cantidad = num(c, "cantidad");
                    con.unidad = c.GetAttribute("unidad");
                    con.noIdentificacion = c.GetAttribute("noIdentificacion");
                    con.descripcion = c.GetAttribute("descripcion");
                    con.valorUnitario = num(c, "valorUnitario");
                    con.importe = num(c, "importe");
                    XmlElement cp = hijo(c, "CuentaPredial");
                    // Only the numero attribute is kept; without the node it stays "".
                    if (cp != null) con.CuentaPredial.numero = cp.GetAttribute("numero");
                    Conceptos.Add(con);
                }

                Impuestos = new cImpuestos();
                e = hijo(root, "Impuestos");
                if (e != null)
                {
                    // Missing totals read as 0 through num.
                    Impuestos.totalImpuestosRetenidos = num(e, "totalImpuestosRetenidos");
                    Impuestos.totalImpuestosTrasladados = num(e, "totalImpuestosTrasladados");
                    foreach (XmlElement r in hijos(hijo(e, "Retenciones"), "Retencion"))
                        Impuestos.Retenciones.Add(new cRetencion { impuesto = r.GetAttribute("impuesto"), importe = num(r, "importe") });
                    foreach (XmlElement t in hijos(hijo(e, "Traslados"), "Traslado"))
                        Impuestos.Traslados.Add(new cTraslado { impuesto = t.GetAttribute("impuesto"), tasa = num(t, "tasa"), importe = num(t, "importe") });
                }

                // Assigned only after every step succeeded, so a failed load leaves the previous
                // document in place.
                cfdXmlDocument = doc;
                // This node still belongs to doc, which lets the derived writer re-append it to a
                // rebuilt root in the same document.
                Complemento = hijo(root, "Complemento");
                return true;
            }
            catch (Exception ex)
            {
                // Catches everything from an unreadable or malformed file to a bad number, and
                // returns the exception message.
                lastError = ex.Message;
                return false;
            }
        }

        /// <summary>
        /// Missing or empty attribute gives 0; otherwise the text is parsed with the invariant
        /// culture. So "1234.56" reads the same on any machine, while "1,234.56" throws, because
        /// NumberStyles.Float allows no group separators.
        /// </summary>
        private static double num(XmlElement e, string attr)
        {
            string s = e.GetAttribute(attr);
            return s == "" ? 0 : double.Parse(s, NumberStyles.Float, CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// First matching direct child, or null; since hijos accepts a null parent, lookups like
        /// hijo(hijo(root, "A"), "B") never throw.
        /// </summary>
        private static XmlElement hijo(XmlElement e, string nombre)
        {
            foreach (XmlElement h in hijos(e, nombre))
                return h;
            return null;
        }

        /// <summary>
        /// Lazy walk over direct children only, matched by LocalName with prefix and namespace
        /// ignored, so cfdi:Emisor and a plain Emisor both match.
        /// </summary>
        private static IEnumerable<XmlElement> hijos(XmlElement e, string nombre)
        {
            if (e == null) yield break;
            foreach (XmlNode n in e.ChildNodes)
                if (n is XmlElement && n.LocalName == nombre)
                    yield return (XmlElement)n;
        }
    }

    public class cEmisor
    {
        public string rfc = "";
        public string nombre = "";
        public cDomicilio DomicilioFiscal = new cDomicilio();
        public cDomicilio ExpedidoEn = new cDomicilio();
        public List<cRegimenFiscal> RegimenFiscal = new List<cRegimenFiscal>();
    }

    public class cReceptor
    {
        public string rfc = "";
        public string nombre = "";
        public cDomicilio Domicilio = new cDomicilio();
    }

    /// <summary>Domicilio como lo nombran los esquemas del SAT (DomicilioFiscal, ExpedidoEn, Domicilio).</summary>
    public class cDomicilio
    {
        public string calle = "";
        public string noExterior = "";
        public string noInterior = "";
        public string colonia = "";
        public string localidad = "";
        public string referencia = "";
        public string municipio = "";
        public string estado = "";
        public string pais = "";
        public string codigoPostal = "";

        /// <summary>Atributos en el orden del esquema.</summary>
        internal static readonly string[] atributos = { "calle", "noExterior", "noInterior", "colonia", "localidad", "referencia", "municipio", "estado", "pais", "codigoPostal" };

        /// <summary>
        /// Same order as atributos; the writer pairs the two arrays by index, so any new address
        /// field must be added to both in the same position.
        /// </summary>
        internal string[] valores()
        {
            return new string[] { calle, noExterior, noInterior, colonia, localidad, referencia, municipio, estado, pais, codigoPostal };
        }

        /// <summary>
        /// GetAttribute returns "" for a missing attribute, so each absent field becomes empty
        /// rather than null.
        /// </summary>
        internal void leer(XmlElement e)
        {
            if (e == null) return;
            calle = e.GetAttribute("calle");
            noExterior = e.GetAttribute("noExterior");
            noInterior = e.GetAttribute("noInterior");
            colonia = e.GetAttribute("colonia");
            localidad = e.GetAttribute("localidad");
            referencia = e.GetAttribute("referencia");
            municipio = e.GetAttribute("municipio");
            estado = e.GetAttribute("estado");
            pais = e.GetAttribute("pais");
            codigoPostal = e.GetAttribute("codigoPostal");
        }
    }

    public class cRegimenFiscal
    {
        public string Regimen = "";
    }

    public class cConcepto
    {
        public double cantidad;
        public string unidad = "";
        public string noIdentificacion = "";
        public string descripcion = "";
        public double valorUnitario;
        public double importe;
        public cCuentaPredial CuentaPredial = new cCuentaPredial();
    }

    public class cCuentaPredial
    {
        public string numero = "";
    }

    public class cImpuestos
    {
        public double totalImpuestosRetenidos;
        public double totalImpuestosTrasladados;
        public List<cRetencion> Retenciones = new List<cRetencion>();
        public List<cTraslado> Traslados = new List<cTraslado>();
    }

    public class cRetencion
    {
        public string impuesto = "";
        public double importe;
    }

    public class cTraslado
    {
        public string impuesto = "";
        /// <summary>
        /// Written with the amount decimal count, so 16 becomes "16.00" with the default of 2.
        /// </summary>
        public double tasa;
        public double importe;
    }
}
