/*
 * Builds a CFDI 3.2 XML document from the inherited fields and writes it to disk. The constructor
 * seeds version and the base schemaLocation pair, and new_xmlns and new_schemaLocation append more
 * before the first write. getXML(file, true) rebuilds cfdXmlDocument through armarDocumento, using
 * atr, monto and domicilio to format and skip values, and saves it as indented UTF-8. Later
 * getXML(file, false) calls only set sello in that same document. A load through the base class
 * clears and replaces both namespace lists.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using System.Xml;

namespace geCFD
{
    /// <summary>
    /// CFDI 3.2: el comprobante que se llena, se escribe con getXML, se sella y se vuelve a leer.
    /// </summary>
    public class cCFDI : cCFD
    {
        private const string nsCFDI = "http://www.sat.gob.mx/cfd/3";
        private const string nsXSI = "http://www.w3.org/2001/XMLSchema-instance";

        /// <summary>Decimales con que se escriben los importes.</summary>
        public int numDecimalesFormatoMontos = 2;
        /// <summary>Decimales con que se escriben las cantidades.</summary>
        public int numDecimalesFormatoVolumen = 2;

        public cCFDI()
        {
            // Written as "3.2" by the one-decimal format in armarDocumento.
            version = 3.2;
            // Entries are namespace and XSD in pairs; later additions are appended after this pair
            // and joined with spaces.
            schemaLocation.Add(nsCFDI);
            schemaLocation.Add("http://www.sat.gob.mx/sitio_internet/cfd/3/cfdv32.xsd");
        }

        /// <summary>Agrega una declaración de espacio de nombres al nodo Comprobante, p. ej. ("xmlns:implocal", uri).</summary>
        public void new_xmlns(string attrName, string uri)
        {
            // No duplicate check; a later entry with the same attribute name overwrites the
            // earlier one when SetAttribute runs.
            xmlnsAdicionales.Add(new KeyValuePair<string, string>(attrName, uri));
        }

        /// <summary>Agrega una entrada a xsi:schemaLocation.</summary>
        public void new_schemaLocation(string location)
        {
            schemaLocation.Add(location);
        }

        /// <summary>
        /// Escribe el comprobante en file (UTF-8) y regresa el XML; "" y lastError si falla.
        /// firstWrite arma el documento completo desde los campos; después (false) sólo se pone el
        /// sello en el documento ya armado, así el archivo sellado es el mismo del que salió la
        /// cadena original.
        /// </summary>
        public string getXML(string file, bool firstWrite)
        {
            lastError = "";
            try
            {
                XmlElement root = cfdXmlDocument.DocumentElement;
                // A new object has an empty document, so the first call always builds it even if
                // firstWrite is false.
                if (firstWrite || root == null)
                {
                    armarDocumento();
                }
                else
                {
                    // Replaces the value in place, keeping attribute order and every other value
                    // as it was when the original string was computed from the written file.
                    root.SetAttribute("sello", sello);
                }

                XmlWriterSettings ws = new XmlWriterSettings();
                // false means no byte-order mark is written.
                ws.Encoding = new UTF8Encoding(false);
                // Indentation exists only in the saved file; the returned OuterXml has none.
                ws.Indent = true;
                using (XmlWriter w = XmlWriter.Create(file, ws))
                {
                    cfdXmlDocument.Save(w);
                }
                return cfdXmlDocument.OuterXml;
            }
            catch (Exception ex)
            {
                // Covers build errors and file errors; the in-memory document may already be
                // partly rebuilt when this runs.
                lastError = ex.Message;
                return "";
            }
        }

        private void armarDocumento()
        {
            XmlDocument doc = cfdXmlDocument;
            // Drops any earlier build or loaded tree. A Complemento node from that tree stays
            // usable, because it is still owned by this document.
            doc.RemoveAll();
            doc.AppendChild(doc.CreateXmlDeclaration("1.0", "UTF-8", null));

            XmlElement root = nodo(doc, "Comprobante");
            doc.AppendChild(root);
            root.SetAttribute("xmlns:cfdi", nsCFDI);
            root.SetAttribute("xmlns:xsi", nsXSI);
            foreach (KeyValuePair<string, string> ns in xmlnsAdicionales)
                root.SetAttribute(ns.Key, ns.Value);
            // Tokens joined by single spaces, such as "namespace xsd", under the xsi namespace
            // declared just above.
            root.SetAttribute("schemaLocation", nsXSI, string.Join(" ", schemaLocation.ToArray()));

            // Required attributes are written even when empty; optional ones only when they have
            // text.
            atr(root, "version", version.ToString("0.0", CultureInfo.InvariantCulture), true);
            atr(root, "serie", serie, false);
            // The integer text is never empty, so folio is always written, as "0" when unset.
            atr(root, "folio", folio.ToString(CultureInfo.InvariantCulture), false);
            atr(root, "fecha", fecha.ToString("yyyy-MM-ddTHH:mm:ss", CultureInfo.InvariantCulture), true);
            // If sello is still empty the attribute is written empty, and a later getXML(file,
            // false) fills it in place.
            atr(root, "sello", sello, true);
            atr(root, "formaDePago", formaDePago, true);
            atr(root, "noCertificado", noCertificado, true);
            atr(root, "certificado", certificado, true);
            atr(root, "condicionesDePago", condicionesDePago, false);
            atr(root, "subTotal", monto(subTotal), true);
            // Descuento is left out entirely when it is 0.
            if (descuento != 0) atr(root, "descuento", monto(descuento), true);
            atr(root, "motivoDescuento", motivoDescuento, false);
            atr(root, "TipoCambio", TipoCambio, false);
            atr(root, "Moneda", Moneda, false);
            atr(root, "total", monto(total), true);
            atr(root, "tipoDeComprobante", tipoDeComprobante, true);
            atr(root, "metodoDePago", metodoDePago, true);
            atr(root, "LugarExpedicion", LugarExpedicion, true);
            atr(root, "NumCtaPago", NumCtaPago, false);

            // Unlike the base lookup of the same name, this hijo always creates and appends a new
            // child, so every call adds a node.
            XmlElement e = hijo(root, "Emisor");
            atr(e, "rfc", Emisor.rfc, true);
            atr(e, "nombre", Emisor.nombre, false);
            domicilio(e, "DomicilioFiscal", Emisor.DomicilioFiscal);
            domicilio(e, "ExpedidoEn", Emisor.ExpedidoEn);
            // Each regime gets its own RegimenFiscal element, in list order.
            foreach (cRegimenFiscal r in Emisor.RegimenFiscal)
                atr(hijo(e, "RegimenFiscal"), "Regimen", r.Regimen, true);

            e = hijo(root, "Receptor");
            atr(e, "rfc", Receptor.rfc, true);
            atr(e, "nombre", Receptor.nombre, false);
            domicilio(e, "Domicilio", Receptor.Domicilio);

            // Conceptos is always written, even with no concepts.
            e = hijo(root, "Conceptos");
            foreach (cConcepto c in Conceptos)
            {
                XmlElement ce = hijo(e, "Concepto");
                // Uses the quantity decimal count: 1.5 with 2 gives "1.50".
                atr(ce, "cantidad", c.cantidad.ToString("F" + numDecimalesFormatoVolumen, CultureInfo.InvariantCulture), true);
                atr(ce, "unidad", c.unidad, true);
                atr(ce, "noIdentificacion", c.noIdentificacion, false);
                atr(ce, "descripcion", c.descripcion, true);
                atr(ce, "valorUnitario", monto(c.valorUnitario), true);
                atr(ce, "importe", monto(c.importe), true);
                // CuentaPredial is written only when the number has text.
                if (!string.IsNullOrEmpty(c.CuentaPredial.numero))
                    atr(hijo(ce, "CuentaPredial"), "numero", c.CuentaPredial.numero, true);
            }

            // Impuestos is always written; a total appears when its list is non-empty or the total
            // is nonzero, so with no retentions and 0 the attribute is omitted.
            e = hijo(root, "Impuestos");
            if (Impuestos.Retenciones.Count > 0 || Impuestos.totalImpuestosRetenidos != 0)
                atr(e, "totalImpuestosRetenidos", monto(Impuestos.totalImpuestosRetenidos), true);
            if (Impuestos.Traslados.Count > 0 || Impuestos.totalImpuestosTrasladados != 0)
                atr(e, "totalImpuestosTrasladados", monto(Impuestos.totalImpuestosTrasladados), true);
            if (Impuestos.Retenciones.Count > 0)
            {
                XmlElement rs = hijo(e, "Retenciones");
                foreach (cRetencion r in Impuestos.Retenciones)
                {
                    XmlElement re = hijo(rs, "Retencion");
                    atr(re, "impuesto", r.impuesto, true);
                    atr(re, "importe", monto(r.importe), true);
                }
            }
            if (Impuestos.Traslados.Count > 0)
            {
                XmlElement ts = hijo(e, "Traslados");
                foreach (cTraslado t in Impuestos.Traslados)
                {
                    XmlElement te = hijo(ts, "Traslado");
                    atr(te, "impuesto", t.impuesto, true);
                    atr(te, "tasa", monto(t.tasa), true);
                    atr(te, "importe", monto(t.importe), true);
                }
            }

            // AppendChild moves the node out of any earlier tree; it must be owned by
            // cfdXmlDocument, or the call throws.
            if (Complemento != null)
                root.AppendChild(Complemento);
        }

        /// <summary>
        /// Fixed-point with no group separators and the invariant dot: 1234.5 with 2 decimals gives
        /// "1234.50", and 0.125 rounds to two digits.
        /// </summary>
        private string monto(double v)
        {
            return v.ToString("F" + numDecimalesFormatoMontos, CultureInfo.InvariantCulture);
        }

        private static XmlElement nodo(XmlDocument doc, string nombre)
        {
            // Every generated element gets the cfdi prefix in the CFDI namespace.
            return doc.CreateElement("cfdi", nombre, nsCFDI);
        }

        private static XmlElement hijo(XmlElement padre, string nombre)
        {
            // Creates the element in the parent's document, appends it last and returns it.
            return (XmlElement)padre.AppendChild(nodo(padre.OwnerDocument, nombre));
        }

        /// <summary>Los atributos opcionales vacíos no se escriben.</summary>
        private static void atr(XmlElement e, string nombre, string valor, bool requerido)
        {
            // A null value is written as "" when the attribute is required.
            if (requerido || !string.IsNullOrEmpty(valor))
                e.SetAttribute(nombre, valor ?? "");
        }

        /// <summary>El nodo se escribe sólo si el domicilio tiene algún dato.</summary>
        private static void domicilio(XmlElement padre, string nombre, cDomicilio d)
        {
            // Values are matched to cDomicilio.atributos by index.
            string[] v = d.valores();
            // An address with every field empty produces no element at all.
            if (Array.TrueForAll(v, string.IsNullOrEmpty)) return;
            XmlElement e = hijo(padre, nombre);
            for (int i = 0; i < v.Length; i++)
                atr(e, cDomicilio.atributos[i], v[i], false);
        }
    }
}
