namespace CFDIRetencionesPagos.BL.Complementos
{
    /// <summary>
    /// Complemento de dividendos (dividendos:Dividendos) con sus nodos DividOUtil y Remanente.
    /// </summary>
    public class Dividendos : Complemento
    {
        public DividOUtil DividOUtil { get; private set; }
        public Remanente Remanente { get; private set; }

        /// <summary>
        /// Both nodes are created and registered in Childs before the object is used. The private
        /// setters keep the exposed node and the registered node the same instance.
        /// </summary>
        public Dividendos()
        {
            Id = "Dividendos";
            Prefix = "dividendos";
            DividOUtil = new DividOUtil();
            Remanente = new Remanente();
            // Each child is registered under its own Id, so the Id must be set by the child
            // constructor before this call.
            Childs.Add(DividOUtil.Id, DividOUtil);
            Childs.Add(Remanente.Id, Remanente);
        }
    }

    /// <summary>
    /// Shares the "dividendos" prefix with its parent.
    /// </summary>
    public class DividOUtil : Element
    {
        public DividOUtil()
        {
            Id = "DividOUtil";
            Prefix = "dividendos";
        }

        /// <summary>
        /// Takes a Clave from Catalogos.TipoDividendoUtilidadDistribuida, "01".."06".
        /// </summary>
        public string CveTipDivOUtil { get { return Atributo.Texto(this, "CveTipDivOUtil"); } set { Atributo.Texto(this, "CveTipDivOUtil", value); } }
        public decimal MontISRAcredRetMexico { get { return Atributo.Importe(this, "MontISRAcredRetMexico"); } set { Atributo.Importe(this, "MontISRAcredRetMexico", value); } }
        public decimal MontISRAcredRetExtranjero { get { return Atributo.Importe(this, "MontISRAcredRetExtranjero"); } set { Atributo.Importe(this, "MontISRAcredRetExtranjero", value); } }
        public decimal MontRetExtDivExt { get { return Atributo.Importe(this, "MontRetExtDivExt"); } set { Atributo.Importe(this, "MontRetExtDivExt", value); } }
        /// <summary>
        /// Takes the text itself from Catalogos.TipoSociedades, such as "Sociedad Nacional", not a
        /// code.
        /// </summary>
        public string TipoSocDistrDiv { get { return Atributo.Texto(this, "TipoSocDistrDiv"); } set { Atributo.Texto(this, "TipoSocDistrDiv", value); } }
        public decimal MontISRAcredNal { get { return Atributo.Importe(this, "MontISRAcredNal"); } set { Atributo.Importe(this, "MontISRAcredNal", value); } }
        public decimal MontDivAcumNal { get { return Atributo.Importe(this, "MontDivAcumNal"); } set { Atributo.Importe(this, "MontDivAcumNal", value); } }
        public decimal MontDivAcumExt { get { return Atributo.Importe(this, "MontDivAcumExt"); } set { Atributo.Importe(this, "MontDivAcumExt", value); } }
    }

    public class Remanente : Element
    {
        public Remanente()
        {
            Id = "Remanente";
            Prefix = "dividendos";
        }

        /// <summary>
        /// A proportion, yet it is stored through Importe like the amounts.
        /// </summary>
        public decimal ProporcionRem { get { return Atributo.Importe(this, "ProporcionRem"); } set { Atributo.Importe(this, "ProporcionRem", value); } }
    }
}
