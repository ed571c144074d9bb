/*
 * Builds the SAT withholding certificate (retenciones:Retenciones 1.0) as a tree of Element nodes
 * whose children are kept in Childs by Id. The root constructor creates the Emisor, Receptor,
 * Periodo and Totales children. Receptor holds a single Nacional or Extranjero node, and Totales
 * holds numbered ImpRetenidos nodes. Complements go under a Complemento node that is created on
 * first use. Text and amounts pass through the Atributo helpers, while dates and month/year
 * numbers are formatted here with the invariant culture. getElement is separate from the tree: it
 * searches an already loaded XmlElement by local name.
 */
using System;
using System.Globalization;
using System.Xml;
using CFDIRetencionesPagos.BL.Complementos;

namespace CFDIRetencionesPagos.BL
{
    /// <summary>
    /// Constancia de retenciones e información de pagos 1.0 del SAT (retenciones:Retenciones). El
    /// constructor crea los nodos Emisor, Receptor, Periodo y Totales; los complementos van dentro de
    /// retenciones:Complemento. Los atributos se declaran en el orden del esquema del SAT.
    /// </summary>
    public class Retenciones : Element
    {
        public const string Namespace = "http://www.sat.gob.mx/esquemas/retencionpago/1";

        public Emisor Emisor { get; private set; }
        public Receptor Receptor { get; private set; }
        public Periodo Periodo { get; private set; }
        public Totales Totales { get; private set; }

        public Retenciones()
        {
            Id = "Retenciones";
            Prefix = "retenciones";
            Attributes["xmlns:retenciones"] = Namespace;
            Attributes["xmlns:xsi"] = "http://www.w3.org/2001/XMLSchema-instance";
            // Starts with one namespace/XSD pair. AgregarComplemento appends further pairs and
            // finds duplicates by looking for "namespace followed by a space", which this layout
            // provides.
            Attributes["xsi:schemaLocation"] = Namespace + " " + Namespace + "/retencionpagov1.xsd";
            Attributes["Version"] = "1.0";
            // FechaExp sits between Cert and CveRetenc here even though its property comes later
            // in the class. The order of this list, not of the properties, fixes where each
            // attribute appears.
            Declarar(this, "FolioInt", "Sello", "NumCert", "Cert", "FechaExp", "CveRetenc", "DescRetenc");

            Emisor = new Emisor();
            Receptor = new Receptor();
            Periodo = new Periodo();
            Totales = new Totales();
            // Keys are the nodes' Ids, so these four come first in this order. A Complemento node
            // added later by AgregarComplemento lands after Totales.
            Childs.Add(Emisor.Id, Emisor);
            Childs.Add(Receptor.Id, Receptor);
            Childs.Add(Periodo.Id, Periodo);
            Childs.Add(Totales.Id, Totales);
        }

        public string FolioInt { get { return Atributo.Texto(this, "FolioInt"); } set { Atributo.Texto(this, "FolioInt", value); } }
        public string Sello { get { return Atributo.Texto(this, "Sello"); } set { Atributo.Texto(this, "Sello", value); } }
        public string NumCert { get { return Atributo.Texto(this, "NumCert"); } set { Atributo.Texto(this, "NumCert", value); } }
        public string Cert { get { return Atributo.Texto(this, "Cert"); } set { Atributo.Texto(this, "Cert", value); } }
        public string CveRetenc { get { return Atributo.Texto(this, "CveRetenc"); } set { Atributo.Texto(this, "CveRetenc", value); } }
        public string DescRetenc { get { return Atributo.Texto(this, "DescRetenc"); } set { Atributo.Texto(this, "DescRetenc", value); } }

        /// <summary>
        /// Declara los atributos vacíos en el orden del esquema: el XML los escribe en el orden en que
        /// se agregaron y omite los vacíos.
        /// </summary>
        internal static void Declarar(Element Nodo, params string[] Nombres)
        {
            foreach (string Nombre in Nombres)
                Nodo.Attributes[Nombre] = null;
        }

        /// <summary>
        /// Fecha de expedición con la zona horaria local, p. ej. 2014-05-01T12:30:00-06:00.
        /// </summary>
        public DateTime FechaExp
        {
            // An offset in the stored text is converted to local time by DateTime.Parse, so a
            // value written by the setter reads back as the same instant.
            get { return DateTime.Parse(Atributo.Texto(this, "FechaExp"), CultureInfo.InvariantCulture); }
            // new DateTimeOffset uses the local offset unless value.Kind is Utc. In that case the
            // text ends in +00:00, for example 2014-05-01T18:30:00+00:00.
            set { Attributes["FechaExp"] = new DateTimeOffset(value).ToString("yyyy-MM-ddTHH:mm:sszzz", CultureInfo.InvariantCulture); }
        }

        /// <summary>
        /// Agrega el complemento dentro de retenciones:Complemento y declara su namespace y su XSD en
        /// la raíz. Con Reemplazar, un complemento del mismo Id ya agregado se sustituye.
        /// </summary>
        public void AgregarComplemento(Complemento Complemento, bool Reemplazar)
        {
            // The container takes the root's prefix and is created only once, so every complement
            // shares it.
            if (!Childs.ContainsKey("Complemento"))
                Childs.Add("Complemento", new Element() { Id = "Complemento", Prefix = Prefix });

            Element Nodo = Childs["Complemento"];
            if (Reemplazar)
                Nodo.Childs.Remove(Complemento.Id);
            Nodo.Childs.Add(Complemento.Id, Complemento);

            // Reassigning the prefix declaration on every call is harmless; the last namespace
            // given for that prefix wins.
            Attributes["xmlns:" + Complemento.Prefix] = Complemento.Namespace;
            // With namespace N and Esquema S, "R R/retencionpagov1.xsd" becomes "R
            // R/retencionpagov1.xsd N S". A second call with N finds "N " and appends nothing.
            if (!Attributes["xsi:schemaLocation"].Contains(Complemento.Namespace + " "))
                Attributes["xsi:schemaLocation"] += " " + Complemento.Namespace + " " + Complemento.Esquema;
        }

        /// <summary>
        /// Busca por nombre local, sin distinguir mayúsculas, el primer elemento que se llame así:
        /// la raíz misma, sus hijos y, con Recursivo, todos sus descendientes (en profundidad).
        /// </summary>
        public XmlElement getElement(XmlElement Raiz, string Nombre, bool Recursivo)
        {
            // The root is checked first, so asking for the document element's own name returns
            // that element.
            if (string.Equals(Raiz.LocalName, Nombre, StringComparison.OrdinalIgnoreCase))
                return Raiz;

            foreach (XmlNode Hijo in Raiz.ChildNodes)
            {
                XmlElement Elemento = Hijo as XmlElement;
                // Text, comment and other non-element nodes are skipped.
                if (Elemento == null)
                    continue;
                if (string.Equals(Elemento.LocalName, Nombre, StringComparison.OrdinalIgnoreCase))
                    return Elemento;
                // Each child is searched in full before its next sibling (depth-first, document
                // order). For example, with Recursivo, "timbrefiscaldigital" is found inside
                // Complemento after Emisor, Receptor, Periodo and Totales turn up nothing. Without
                // Recursivo the search stops at direct children and returns null.
                if (Recursivo)
                {
                    XmlElement Encontrado = getElement(Elemento, Nombre, true);
                    if (Encontrado != null)
                        return Encontrado;
                }
            }
            return null;
        }
    }

    public class Emisor : Element
    {
        public Emisor()
        {
            Id = "Emisor";
            Prefix = "retenciones";
            Retenciones.Declarar(this, "RFCEmisor", "NomDenRazSocE", "CURPE");
        }

        public string RFCEmisor { get { return Atributo.Texto(this, "RFCEmisor"); } set { Atributo.Texto(this, "RFCEmisor", value); } }
        public string NomDenRazSocE { get { return Atributo.Texto(this, "NomDenRazSocE"); } set { Atributo.Texto(this, "NomDenRazSocE", value); } }
        public string CURPE { get { return Atributo.Texto(this, "CURPE"); } set { Atributo.Texto(this, "CURPE", value); } }
    }

    /// <summary>
    /// Receptor: su Nacionalidad ("Nacional" o "Extranjero") y un solo nodo Nacional o Extranjero.
    /// </summary>
    public class Receptor : Element
    {
        /// <summary>
        /// Nothing is declared here, so Nacionalidad gets its position only when it is first set.
        /// </summary>
        public Receptor()
        {
            Id = "Receptor";
            Prefix = "retenciones";
        }

        public string Nacionalidad { get { return Atributo.Texto(this, "Nacionalidad"); } set { Atributo.Texto(this, "Nacionalidad", value); } }

        /// <summary>
        /// El Nacional o Extranjero agregado reemplaza al anterior.
        /// </summary>
        public void AgregarReceptor(Element Receptor)
        {
            // Clearing every child leaves exactly one Nacional or Extranjero. Nacionalidad is not
            // touched here, and the caller must set it to match.
            Childs.Clear();
            Childs.Add(Receptor.Id, Receptor);
        }
    }

    public class Nacional : Element
    {
        public Nacional()
        {
            Id = "Nacional";
            Prefix = "retenciones";
            Retenciones.Declarar(this, "RFCRecep", "NomDenRazSocR", "CURPR");
        }

        public string RFCRecep { get { return Atributo.Texto(this, "RFCRecep"); } set { Atributo.Texto(this, "RFCRecep", value); } }
        public string NomDenRazSocR { get { return Atributo.Texto(this, "NomDenRazSocR"); } set { Atributo.Texto(this, "NomDenRazSocR", value); } }
        public string CURPR { get { return Atributo.Texto(this, "CURPR"); } set { Atributo.Texto(this, "CURPR", value); } }
    }

    public class Extranjero : Element
    {
        public Extranjero()
        {
            Id = "Extranjero";
            Prefix = "retenciones";
            // Only NumRegIdTrib and NomDenRazSocR are declared; there is no CURP attribute for
            // foreign receivers.
            Retenciones.Declarar(this, "NumRegIdTrib", "NomDenRazSocR");
        }

        public string NumRegIdTrib { get { return Atributo.Texto(this, "NumRegIdTrib"); } set { Atributo.Texto(this, "NumRegIdTrib", value); } }
        public string NomDenRazSocR { get { return Atributo.Texto(this, "NomDenRazSocR"); } set { Atributo.Texto(this, "NomDenRazSocR", value); } }
    }

    public class Periodo : Element
    {
        public Periodo()
        {
            Id = "Periodo";
            Prefix = "retenciones";
            Retenciones.Declarar(this, "MesIni", "MesFin", "Ejerc");
        }

        /// <summary>
        /// The setters write plain invariant digits, for example 12 becomes "12". The getters go
        /// through entero.
        /// </summary>
        public int MesIni { get { return entero("MesIni"); } set { Attributes["MesIni"] = value.ToString(CultureInfo.InvariantCulture); } }
        public int MesFin { get { return entero("MesFin"); } set { Attributes["MesFin"] = value.ToString(CultureInfo.InvariantCulture); } }
        public int Ejerc { get { return entero("Ejerc"); } set { Attributes["Ejerc"] = value.ToString(CultureInfo.InvariantCulture); } }

        private int entero(string Nombre)
        {
            string Valor = Atributo.Texto(this, Nombre);
            // An empty attribute reads as 0 instead of throwing, so an unset period returns 0.
            // Text that is not numeric still throws FormatException from int.Parse.
            return Valor == "" ? 0 : int.Parse(Valor, CultureInfo.InvariantCulture);
        }
    }

    /// <summary>
    /// Totales de la constancia; cada impuesto retenido es un nodo ImpRetenidos hijo.
    /// </summary>
    public class Totales : Element
    {
        public Totales()
        {
            Id = "Totales";
            Prefix = "retenciones";
            Retenciones.Declarar(this, "montoTotOperacion", "montoTotGrav", "montoTotExent", "montoTotRet");
        }

        public decimal montoTotOperacion { get { return Atributo.Importe(this, "montoTotOperacion"); } set { Atributo.Importe(this, "montoTotOperacion", value); } }
        public decimal montoTotGrav { get { return Atributo.Importe(this, "montoTotGrav"); } set { Atributo.Importe(this, "montoTotGrav", value); } }
        public decimal montoTotExent { get { return Atributo.Importe(this, "montoTotExent"); } set { Atributo.Importe(this, "montoTotExent", value); } }
        public decimal montoTotRet { get { return Atributo.Importe(this, "montoTotRet"); } set { Atributo.Importe(this, "montoTotRet", value); } }

        /// <summary>
        /// Los hijos se guardan por Id; cada ImpRetenidos lleva su propia llave para que quepan varios.
        /// </summary>
        public void AgregarImpuestoRetenido(ImpRetenidos Impuesto)
        {
            // Keys are built from Childs.Count, and no children are removed here, so they stay
            // distinct: ImpRetenidos0, then ImpRetenidos1, and so on.
            Childs.Add(Impuesto.Id + Childs.Count, Impuesto);
        }
    }

    public class ImpRetenidos : Element
    {
        public ImpRetenidos()
        {
            Id = "ImpRetenidos";
            Prefix = "retenciones";
            // The order follows the schema: BaseRet, Impuesto, montoRet, TipoPagoRet. Amounts go
            // through Atributo.Importe and codes through Atributo.Texto.
            Retenciones.Declarar(this, "BaseRet", "Impuesto", "montoRet", "TipoPagoRet");
        }

        public decimal BaseRet { get { return Atributo.Importe(this, "BaseRet"); } set { Atributo.Importe(this, "BaseRet", value); } }
        public string Impuesto { get { return Atributo.Texto(this, "Impuesto"); } set { Atributo.Texto(this, "Impuesto", value); } }
        public decimal montoRet { get { return Atributo.Importe(this, "montoRet"); } set { Atributo.Importe(this, "montoRet", value); } }
        public string TipoPagoRet { get { return Atributo.Texto(this, "TipoPagoRet"); } set { Atributo.Texto(this, "TipoPagoRet", value); } }
    }
}
