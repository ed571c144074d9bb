namespace CFDIRetencionesPagos.BL.Complementos
{
    /// <summary>
    /// Complemento de arrendamiento en fideicomiso (arrendamientoenfideicomiso:Arrendamientoenfideicomiso).
    /// </summary>
    public class Arrendamientoenfideicomiso : Complemento
    {
        /// <summary>
        /// Id and Prefix are fixed here. Every property below is keyed by its string literal, so
        /// that literal must match the attribute name exactly; renaming the C# property does not
        /// change the attribute.
        /// </summary>
        public Arrendamientoenfideicomiso()
        {
            Id = "Arrendamientoenfideicomiso";
            Prefix = "arrendamientoenfideicomiso";
        }

        /// <summary>
        /// Amounts go through Atributo.Importe as decimal; text goes through Atributo.Texto.
        /// </summary>
        public decimal PagProvEfecPorFiduc { get { return Atributo.Importe(this, "PagProvEfecPorFiduc"); } set { Atributo.Importe(this, "PagProvEfecPorFiduc", value); } }
        public decimal RendimFideicom { get { return Atributo.Importe(this, "RendimFideicom"); } set { Atributo.Importe(this, "RendimFideicom", value); } }
        public decimal DeduccCorresp { get { return Atributo.Importe(this, "DeduccCorresp"); } set { Atributo.Importe(this, "DeduccCorresp", value); } }
        public decimal MontTotRet { get { return Atributo.Importe(this, "MontTotRet"); } set { Atributo.Importe(this, "MontTotRet", value); } }
        public decimal MontResFiscDistFibras { get { return Atributo.Importe(this, "MontResFiscDistFibras"); } set { Atributo.Importe(this, "MontResFiscDistFibras", value); } }
        public decimal MontOtrosConceptDistr { get { return Atributo.Importe(this, "MontOtrosConceptDistr"); } set { Atributo.Importe(this, "MontOtrosConceptDistr", value); } }
        /// <summary>
        /// Text that describes the amount in MontOtrosConceptDistr.
        /// </summary>
        public string DescrMontOtrosConceptDistr { get { return Atributo.Texto(this, "DescrMontOtrosConceptDistr"); } set { Atributo.Texto(this, "DescrMontOtrosConceptDistr", value); } }
    }
}
