namespace CFDIRetencionesPagos.BL.Complementos
{
    /// <summary>
    /// Complemento de intereses hipotecarios (intereseshipotecarios:Intereseshipotecarios).
    /// </summary>
    public class Intereseshipotecarios : Complemento
    {
        /// <summary>
        /// Only CreditoDeInstFinanc and NumContrato are text; the rest are amounts.
        /// </summary>
        public Intereseshipotecarios()
        {
            Id = "Intereseshipotecarios";
            Prefix = "intereseshipotecarios";
        }

        /// <summary>SI / NO.</summary>
        public string CreditoDeInstFinanc { get { return Atributo.Texto(this, "CreditoDeInstFinanc"); } set { Atributo.Texto(this, "CreditoDeInstFinanc", value); } }
        public decimal SaldoInsoluto { get { return Atributo.Importe(this, "SaldoInsoluto"); } set { Atributo.Importe(this, "SaldoInsoluto", value); } }
        /// <summary>
        /// A proportion, stored through Importe like the amounts.
        /// </summary>
        public decimal PropDeducDelCredit { get { return Atributo.Importe(this, "PropDeducDelCredit"); } set { Atributo.Importe(this, "PropDeducDelCredit", value); } }
        public decimal MontTotIntNominalesDev { get { return Atributo.Importe(this, "MontTotIntNominalesDev"); } set { Atributo.Importe(this, "MontTotIntNominalesDev", value); } }
        public decimal MontTotIntNominalesDevYPag { get { return Atributo.Importe(this, "MontTotIntNominalesDevYPag"); } set { Atributo.Importe(this, "MontTotIntNominalesDevYPag", value); } }
        public decimal MontTotIntRealPagDeduc { get { return Atributo.Importe(this, "MontTotIntRealPagDeduc"); } set { Atributo.Importe(this, "MontTotIntRealPagDeduc", value); } }
        /// <summary>
        /// Text, so a contract number with leading zeros keeps them.
        /// </summary>
        public string NumContrato { get { return Atributo.Texto(this, "NumContrato"); } set { Atributo.Texto(this, "NumContrato", value); } }
    }
}
