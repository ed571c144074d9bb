namespace CFDIRetencionesPagos.BL.Complementos
{
    /// <summary>
    /// Complemento de premios (premios:Premios).
    /// </summary>
    public class Premios : Complemento
    {
        /// <summary>
        /// EntidadFederativa is text so the leading zero of "01".."09" is kept.
        /// </summary>
        public Premios()
        {
            Id = "Premios";
            Prefix = "premios";
        }

        /// <summary>Clave de dos dígitos de la entidad federativa ("01".."32").</summary>
        public string EntidadFederativa { get { return Atributo.Texto(this, "EntidadFederativa"); } set { Atributo.Texto(this, "EntidadFederativa", value); } }
        /// <summary>
        /// MontTotPago is set on its own. It is not computed from the taxed and exempt amounts
        /// below.
        /// </summary>
        public decimal MontTotPago { get { return Atributo.Importe(this, "MontTotPago"); } set { Atributo.Importe(this, "MontTotPago", value); } }
        public decimal MontTotPagoGrav { get { return Atributo.Importe(this, "MontTotPagoGrav"); } set { Atributo.Importe(this, "MontTotPagoGrav", value); } }
        public decimal MontTotPagoExent { get { return Atributo.Importe(this, "MontTotPagoExent"); } set { Atributo.Importe(this, "MontTotPagoExent", value); } }
    }
}
