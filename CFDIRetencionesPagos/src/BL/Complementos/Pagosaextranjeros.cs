namespace CFDIRetencionesPagos.BL.Complementos
{
    /// <summary>
    /// Complemento de pagos a extranjeros (pagosaextranjeros:Pagosaextranjeros) con sus nodos
    /// NoBeneficiario y Beneficiario.
    /// </summary>
    public class Pagosaextranjeros : Complemento
    {
        public NoBeneficiario NoBeneficiario { get; private set; }
        public Beneficiario Beneficiario { get; private set; }

        /// <summary>
        /// Both nodes are always created and registered. EsBenefEfectDelCobro stays on the
        /// complemento itself, not on either node.
        /// </summary>
        public Pagosaextranjeros()
        {
            Id = "Pagosaextranjeros";
            Prefix = "pagosaextranjeros";
            NoBeneficiario = new NoBeneficiario();
            Beneficiario = new Beneficiario();
            Childs.Add(NoBeneficiario.Id, NoBeneficiario);
            Childs.Add(Beneficiario.Id, Beneficiario);
        }

        /// <summary>SI / NO.</summary>
        public string EsBenefEfectDelCobro { get { return Atributo.Texto(this, "EsBenefEfectDelCobro"); } set { Atributo.Texto(this, "EsBenefEfectDelCobro", value); } }
    }

    public class NoBeneficiario : Element
    {
        public NoBeneficiario()
        {
            Id = "NoBeneficiario";
            Prefix = "pagosaextranjeros";
        }

        /// <summary>
        /// Takes a Clave from Catalogos.Paises, such as "MX".
        /// </summary>
        public string PaisDeResidParaEfecFisc { get { return Atributo.Texto(this, "PaisDeResidParaEfecFisc"); } set { Atributo.Texto(this, "PaisDeResidParaEfecFisc", value); } }
        /// <summary>
        /// Takes a Clave from Catalogos.TipoContribuyenteSujetoARetencion, "1".."9".
        /// </summary>
        public string ConceptoPago { get { return Atributo.Texto(this, "ConceptoPago"); } set { Atributo.Texto(this, "ConceptoPago", value); } }
        public string DescripcionConcepto { get { return Atributo.Texto(this, "DescripcionConcepto"); } set { Atributo.Texto(this, "DescripcionConcepto", value); } }
    }

    /// <summary>
    /// Also has ConceptoPago and DescripcionConcepto. They belong to this node, so the values are
    /// kept apart from NoBeneficiario's.
    /// </summary>
    public class Beneficiario : Element
    {
        public Beneficiario()
        {
            Id = "Beneficiario";
            Prefix = "pagosaextranjeros";
        }

        /// <summary>
        /// RFC and CURP are stored as text as given. Nothing here checks their format.
        /// </summary>
        public string RFC { get { return Atributo.Texto(this, "RFC"); } set { Atributo.Texto(this, "RFC", value); } }
        public string CURP { get { return Atributo.Texto(this, "CURP"); } set { Atributo.Texto(this, "CURP", value); } }
        public string NomDenRazSocB { get { return Atributo.Texto(this, "NomDenRazSocB"); } set { Atributo.Texto(this, "NomDenRazSocB", value); } }
        public string ConceptoPago { get { return Atributo.Texto(this, "ConceptoPago"); } set { Atributo.Texto(this, "ConceptoPago", value); } }
        public string DescripcionConcepto { get { return Atributo.Texto(this, "DescripcionConcepto"); } set { Atributo.Texto(this, "DescripcionConcepto", value); } }
    }
}
