namespace CFDIRetencionesPagos.BL.Complementos
{
    /// <summary>
    /// Complemento de fideicomiso no empresarial (fideicomisonoempresarial:Fideicomisonoempresarial)
    /// con sus nodos IngresosOEntradas, DeduccOSalidas y RetEfectFideicomiso.
    /// </summary>
    public class Fideicomisonoempresarial : Complemento
    {
        public IngresosOEntradas IngresosOEntradas { get; private set; }
        public DeduccOSalidas DeduccOSalidas { get; private set; }
        public RetEfectFideicomiso RetEfectFideicomiso { get; private set; }

        /// <summary>
        /// The three nodes are always created and registered, whether or not they get values.
        /// Private setters keep exposed and registered instances the same.
        /// </summary>
        public Fideicomisonoempresarial()
        {
            Id = "Fideicomisonoempresarial";
            Prefix = "fideicomisonoempresarial";
            IngresosOEntradas = new IngresosOEntradas();
            DeduccOSalidas = new DeduccOSalidas();
            RetEfectFideicomiso = new RetEfectFideicomiso();
            Childs.Add(IngresosOEntradas.Id, IngresosOEntradas);
            Childs.Add(DeduccOSalidas.Id, DeduccOSalidas);
            Childs.Add(RetEfectFideicomiso.Id, RetEfectFideicomiso);
        }
    }

    public class IngresosOEntradas : Element
    {
        /// <summary>
        /// Field initializers run before the constructor body, so IntegracIngresos already exists
        /// when it is registered. It is private and reached only through Concepto.
        /// </summary>
        private Element IntegracIngresos = new Element() { Id = "IntegracIngresos", Prefix = "fideicomisonoempresarial" };

        public IngresosOEntradas()
        {
            Id = "IngresosOEntradas";
            Prefix = "fideicomisonoempresarial";
            // Registered under IngresosOEntradas, not under the complemento, so it sits one level
            // deeper than its parent.
            Childs.Add(IntegracIngresos.Id, IntegracIngresos);
        }

        public decimal MontTotEntradasPeriodo { get { return Atributo.Importe(this, "MontTotEntradasPeriodo"); } set { Atributo.Importe(this, "MontTotEntradasPeriodo", value); } }
        public decimal PartPropAcumDelFideicom { get { return Atributo.Importe(this, "PartPropAcumDelFideicom"); } set { Atributo.Importe(this, "PartPropAcumDelFideicom", value); } }
        /// <summary>
        /// The same attribute name exists on DeduccOSalidas. Each class writes to its own node, so
        /// the two values never mix.
        /// </summary>
        public decimal PropDelMontTot { get { return Atributo.Importe(this, "PropDelMontTot"); } set { Atributo.Importe(this, "PropDelMontTot", value); } }
        /// <summary>Atributo Concepto del nodo IntegracIngresos.</summary>
        public string Concepto { get { return Atributo.Texto(IntegracIngresos, "Concepto"); } set { Atributo.Texto(IntegracIngresos, "Concepto", value); } }
    }

    public class DeduccOSalidas : Element
    {
        /// <summary>
        /// Same pattern as IntegracIngresos. It is reached only through ConceptoS, whose key
        /// "ConceptoS" is distinct from "Concepto".
        /// </summary>
        private Element IntegracEgresos = new Element() { Id = "IntegracEgresos", Prefix = "fideicomisonoempresarial" };

        public DeduccOSalidas()
        {
            Id = "DeduccOSalidas";
            Prefix = "fideicomisonoempresarial";
            Childs.Add(IntegracEgresos.Id, IntegracEgresos);
        }

        public decimal MontTotEgresPeriodo { get { return Atributo.Importe(this, "MontTotEgresPeriodo"); } set { Atributo.Importe(this, "MontTotEgresPeriodo", value); } }
        public decimal PartPropDelFideicom { get { return Atributo.Importe(this, "PartPropDelFideicom"); } set { Atributo.Importe(this, "PartPropDelFideicom", value); } }
        public decimal PropDelMontTot { get { return Atributo.Importe(this, "PropDelMontTot"); } set { Atributo.Importe(this, "PropDelMontTot", value); } }
        /// <summary>Atributo ConceptoS del nodo IntegracEgresos.</summary>
        public string ConceptoS { get { return Atributo.Texto(IntegracEgresos, "ConceptoS"); } set { Atributo.Texto(IntegracEgresos, "ConceptoS", value); } }
    }

    /// <summary>
    /// Has no nested node, unlike the other two children.
    /// </summary>
    public class RetEfectFideicomiso : Element
    {
        public RetEfectFideicomiso()
        {
            Id = "RetEfectFideicomiso";
            Prefix = "fideicomisonoempresarial";
        }

        public decimal MontRetRelPagFideic { get { return Atributo.Importe(this, "MontRetRelPagFideic"); } set { Atributo.Importe(this, "MontRetRelPagFideic", value); } }
        public string DescRetRelPagFideic { get { return Atributo.Texto(this, "DescRetRelPagFideic"); } set { Atributo.Texto(this, "DescRetRelPagFideic", value); } }
    }
}
